/*
 * Defines the items that STP messages carry and how each one encodes to and decodes from IE-tagged
 * buffers. AUDIOFILE, GENERATEDTONE, SILENCE and PLAYLIST derive from TI. Each sets its TIChoice
 * tag in its constructors and writes its own fields in EncodeSubclass. In DecodeSubclass each
 * decoder falls back to the same defaults the parameterless constructor uses when a tag is
 * missing. PLAYLIST nests other TIs, so the encoding of a playlist is recursive. DESTLIST carries
 * a GUID, a name and a list of RIOSASSETs, and RIOSASSET splits a 32-bit asset ID into a site in
 * the upper 16 bits and a port in the lower 16.
 */
using System;
using System.Collections.Generic;
using System.Text;
using BradaVan.RIOS.CHWCommon.Assets;
using BradaVan.Global.Prot;

namespace BradaVan.RIOS.CHWCommon.STP.CompoundTypes
{
    /// <summary>
    /// Holds only a file name. IconName is a fixed resource path that does not depend on the
    /// instance.
    /// </summary>
    public class AUDIOFILE : TI
    {
        public AUDIOFILE()
        {
            this.AudioFileName = "";
            this.TIChoice = IE.AudioFile;
            this.Name = "Audiofile";
        }

        public AUDIOFILE(String audioFileName)
        {
            this.AudioFileName = audioFileName;
            this.TIChoice = IE.AudioFile;
            this.Name = "Audiofile";
        }

        public string IconName
        {
            get
            {
                return "Resources/playcircle16.png";
            }
        }

        public String AudioFileName { get; set; }

        protected override void EncodeSubclass(EncoderBuffer buffer)
        {
            buffer.AddSTRING(IE.AudioFileName, this.AudioFileName);
        }

        protected override void DecodeSubclass(DecoderBuffer buffer)
        {
            // A missing tag yields an empty name, the same as the parameterless constructor.
            this.AudioFileName = buffer.GetString(IE.AudioFileName, "");
        }
    }

    /// <summary>
    /// Every new instance gets a fresh GUID; Decode replaces it with the decoded value, or with
    /// Guid.Empty when the tag is absent.
    /// </summary>
    public class DESTLIST : CompoundTypeBase
    {
        public DESTLIST()
        {
            this.ID = Guid.NewGuid();
            this.Assets = new List<RIOSASSET>();

            this.Name = "DestList";
        }

        protected override void Encode(EncoderBuffer buffer)
        {
            buffer.AddGUID(IE.ID, this.ID);
            buffer.AddSTRING(IE.Name, this.Name);

            // Each asset is written as one more repeated IE.RIOSAssets integer, so the list order
            // is the encoding order.
            foreach (RIOSASSET a in this.Assets)
            {
                buffer.AddINTEGER(IE.RIOSAssets, (int)a.AssetID.CPPID);
            }
        }

        protected override void Decode(DecoderBuffer buffer)
        {
            this.ID = buffer.GetGuid(IE.ID, Guid.Empty);
            this.Name = buffer.GetString(IE.Name, "");

            // The list is cleared first so that decoding into an existing instance replaces its
            // assets instead of adding to them.
            this.Assets.Clear();
            var assetCount = buffer.GetItemCount(IE.RIOSAssets);
            for(int i=0;i<assetCount;i++)
            {
                // Reads the i-th repeated integer back as uint and rebuilds the asset through the
                // uint constructor, which splits it into site and port.
                this.Assets.Add(new RIOSASSET((uint)buffer.GetInteger(IE.RIOSAssets, 0, i)));
            }
        }

        public String Name { get; set; }


        public Guid ID { get; set; }


        public List<RIOSASSET> Assets { get; set; }
    }


    public class GENERATEDTONE : TI
    {
        public GENERATEDTONE()
        {
            this.Frequency = 440;
            this.Duration = 1000;
            this.TIChoice = IE.GeneratedTone;
            this.Name = "Tone";
        }

        public GENERATEDTONE(Int32 frequency, Int32 duration)
        {
            this.Frequency = frequency;
            this.Duration = duration;
            this.TIChoice = IE.GeneratedTone;
            this.Name = "Tone";
        }

        public GENERATEDTONETYPE ToneType { get; set; }

        public Int32 Frequency { get; set; }

        public Int32 Duration { get; set; }

        protected override void EncodeSubclass(EncoderBuffer buffer)
        {
            buffer.AddENUM_BYTE(IE.ToneType, this.ToneType);
            buffer.AddINTEGER(IE.Frequency, this.Frequency);
            buffer.AddINTEGER(IE.Duration, this.Duration);
        }

        protected override void DecodeSubclass(DecoderBuffer buffer)
        {
            // The fallbacks Normal, 440 and 1000 match the parameterless constructor, so a tone
            // with no fields decodes to the default tone.
            this.ToneType = (GENERATEDTONETYPE)buffer.GetENUM_BYTE(IE.ToneType, GENERATEDTONETYPE.Normal);
            this.Frequency = buffer.GetInteger(IE.Frequency, 440);
            this.Duration = buffer.GetInteger(IE.Duration, 1000);
        }
    }

    public class PLAYLIST : TI
    {
        public PLAYLIST()
        {
            this.Items = new List<TI>();
            this.TIChoice = IE.Playlist;
            this.Name = "Playlist";
        }

        public string IconName
        {
            get
            {
                return "Resources/list16.png";
            }
        }

        /// <summary>
        /// The setter is private, so callers change the playlist by editing this list in place.
        /// </summary>
        public List<TI> Items { get; private set; }

        /// <summary>
        /// Adds each child's own NumFiles and one more for each direct AUDIOFILE. For example, if
        /// AUDIOFILE's inherited NumFiles is 0, a playlist holding one audio file and a
        /// sub-playlist with two audio files counts 1 + 2 = 3.
        /// </summary>
        public override Int32 NumFiles
        {
            get
            {
                int numFiles = 0;
                foreach (TI ti in this.Items)
                {
                    numFiles += ti.NumFiles;
                    if (ti is AUDIOFILE)
                    {
                        numFiles++;
                    }
                }
                return numFiles;
            }
        }

        protected override void EncodeSubclass(EncoderBuffer buffer)
        {
            foreach (TI ti in this.Items)
            {
                // Every child is written under the repeated IE.TIs tag as a nested compound type,
                // so sub-playlists are encoded recursively.
                buffer.AddCompoundType(IE.TIs, ti);
            }
        }

        protected override void DecodeSubclass(DecoderBuffer buffer)
        {
            this.Items.Clear();
            int itemCount = buffer.GetItemCount(IE.TIs);
            for (int i = 0; i < itemCount; i++)
            {
                // The result is cast with "as TI", so any decoded item that is not a TI is added
                // to the list as null.
                this.Items.Add(buffer.GetCompoundType(IE.TIs, typeof(CompoundTypes.SILENCE), i) as TI);
            }
        }
    }

    /// <summary>
    /// Holds a 32-bit asset ID together with its 16-bit site (upper half) and 16-bit port (lower
    /// half).
    /// </summary>
    public class RIOSASSET
    {
        public AssetID AssetID { get; set; }

        public UInt16 SiteID { get; set; }

        public UInt16 PortID { get; set; }

        public RIOSASSET(Int32 siteID, Int32 portID)
        {
            // Packs the site into the upper 16 bits; site 3 and port 7 give 0x00030007, which is
            // 196615.
            Init(((UInt32)siteID << 16) + (UInt32)portID);
        }

        public RIOSASSET(UInt32 assetID)
        {
            Init(assetID);
        }

        /// <summary>
        /// Here SiteID comes from rc.site_id rather than from the upper bits of asset_id, so the
        /// two are not forced to agree.
        /// </summary>
        public RIOSASSET(bradavan.rios.fts.RIOSContact rc)
        {
            this.rc = rc;
            AssetID = new AssetID( rc.asset_id );
            SiteID = (UInt16)rc.site_id;
            PortID = (UInt16)(rc.asset_id & 0x0000ffff);
        }
        private bradavan.rios.fts.RIOSContact rc;

        public void Init(UInt32 assetID)
        {
            // Upper 16 bits become the site and lower 16 bits the port; 0x00030007 gives site 3
            // and port 7.
            SiteID = (UInt16)(assetID >> 16);
            PortID = (UInt16)(assetID & 0x0000ffff);
            AssetID = new AssetID(assetID);
        }
    }

    /// <summary>
    /// Duration is in milliseconds, as the unit divisors below show. Name is generated only in the
    /// constructors, so later changes to Duration or a decode leave it as it was.
    /// </summary>
    public class SILENCE : TI
    {
        public SILENCE()
        {
            this.Duration = 1000;
            this.TIChoice = IE.Silence;
            this.Name = this.GetAutoName();
        }

        public SILENCE(Int32 duration)
        {
            this.Duration = duration;
            this.TIChoice = IE.Silence;
            this.Name = this.GetAutoName();
        }

        public string IconName
        {
            get
            {
                return "Resources/hourglass16.png";
            }
        }

        public Int32 Duration { get; set; }

        /// <summary>
        /// Divides by the unit that UnitIndex chose; since that unit always divides Duration
        /// exactly, no remainder is lost.
        /// </summary>
        public Int32 DurationInUnits
        {
            get
            {
                switch (this.UnitIndex)
                {
                    case 1:
                        return this.Duration / 1000;
                    case 2:
                        return this.Duration / 60000;
                    case 3:
                        return this.Duration / 3600000;
                    default:
                        return this.Duration;
                }
            }
        }

        /// <summary>
        /// Picks the largest unit that divides Duration exactly (3 hours, 2 minutes where 0xea60 is
        /// 60000, 1 seconds, 0 milliseconds). For example, 120000 gives 2, 90000 gives 1, and 1500
        /// gives 0. Zero divides by every unit, so 0 gives 3.
        /// </summary>
        public Int32 UnitIndex
        {
            get
            {
                if ((this.Duration % 3600000) == 0)
                {
                    return 3;
                }
                if ((this.Duration % 0xea60) == 0)
                {
                    return 2;
                }
                if ((this.Duration % 1000) == 0)
                {
                    return 1;
                }
                return 0;
            }
        }

        /// <summary>
        /// Uses the plural unless the count is exactly 1. For example, 1000 gives "Wait 1 second",
        /// 1500 gives "Wait 1500 milliseconds", and 0 gives "Wait 0 hours".
        /// </summary>
        public String GetAutoName()
        {
            String text;
            text = "millisecond";
            switch (this.UnitIndex)
            {
                case 1:
                    text = "second";
                    break;
                case 2:
                    text = "minute";
                    break;
                case 3:
                    text = "hour";
                    break;
            }
            if (this.DurationInUnits != 1)
            {
                text = text + "s";
            }
            return String.Format("Wait {0} {1}", this.DurationInUnits.ToString(), text);
        }

        protected override void EncodeSubclass(EncoderBuffer buffer)
        {
            buffer.AddINTEGER(IE.Duration, this.Duration);
        }

        protected override void DecodeSubclass(DecoderBuffer buffer)
        {
            // A missing tag gives 1000 ms, the same as the parameterless constructor.
            this.Duration = buffer.GetInteger(IE.Duration, 1000);
        }
    }
}
