/*
 * Routes BSCI message codes to the RS-control side or the CHW side, and reads and writes RIOS port
 * profiles made of configuration items. TCFGItem holds one item as a code, flags, a name, a type
 * block and a value block; bits 16–23 of the code decide how the type block is parsed and how
 * GetInt, GetStr, SetInt and SetStr read or check the value. Its static methods parse a profile
 * buffer as a batch count followed by batches, each holding a batch ID, an item count and
 * length-prefixed items, and they build that buffer again in the same shape. Two further methods
 * wrap the buffer in a file made of a fixed ID string, a flag byte, a size and, when the flag is
 * set, a 128-byte key that is added to each data byte. TRPP ties these together: LoadProfile
 * unwraps and parses a file and keeps batch 0 as the main batch used by its getters and setters,
 * while GetFileBuffer writes all batches back into a keyed file, so LoadProfile or EnsureOperation
 * must have created the batches first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
namespace BradaVan.RIOS.CHWCommon.BSCI
{
    /// <summary>
    /// Field-only holder with no logic of its own.
    /// </summary>
    public class TRIOS_AudioBlock
    {
        public UInt32 MsgSize;
        public UInt32 Code;
        public Byte StreamID;
        public UInt32 sourceNetId;
        public UInt32 sourcePort;
        public Byte[] audiobuffer;       //Outgoing audio packet starts here
    }

    public class TRIOS_MediaBlock
    {
        public string StreamName; //GUID string format
        public UInt32 sourceNetId;
        public UInt32 sourcePort;
        public UInt32 MediaFlags;      //NetType type is lower Byte, higher bytes areFlags
        /// <summary>
        /// NetType lives in the low byte of MediaFlags, and the setter keeps the upper 24 bits;
        /// e.g. MediaFlags 0x00012300 with NetType set to 5 becomes 0x00012305.
        /// </summary>
        public Byte NetType { get { return ((Byte)(MediaFlags  & 0xff)); } set { MediaFlags = ((MediaFlags & 0xffffff00) | value); } }
        public UInt32 mediaBufferOffset;      
        public Byte[] mediaBuffer;
        public Int32 mediaSize;
    }

    /// <summary>
    /// Decides which consumer a BSCI message goes to; the two static predicates are independent, so
    /// a code can be claimed by both (e.g. BSCI_LOGON_ANS), by one, or by neither.
    /// </summary>
    public class BSCIMsg_Handler
    {
        RiosScreen riosScreen;
        

        public BSCIMsg_Handler(RiosScreen rs)
        {
            riosScreen = rs;
        }

        public void OnBSCIMessage(BSCI_MESSAGE_CODES msgCode, Byte[] buf, int len)
        {
        } //BSCIMessage

        /// <summary>
        /// True for a fixed list of codes, for module messages that name one of two module IDs, and
        /// for audio blocks only while RiosScreen.RC_IsUsingNAudio() returns 0; every other code is
        /// false.
        /// </summary>
        public static bool IsUsedByRSControl(BSCI_MESSAGE_CODES msgCode, Byte[] buffer)
        {
            switch (msgCode)
            {
                case BSCI_MESSAGE_CODES.BSCI_LOGON_ANS:
                case BSCI_MESSAGE_CODES.BSCI_NET_UPDATE_IND:
                case BSCI_MESSAGE_CODES.BSCI_CI_UPDATE:
                case BSCI_MESSAGE_CODES.BSCI_COMMDB_ANS:
                case BSCI_MESSAGE_CODES.BSCI_LO_DATA:
                case BSCI_MESSAGE_CODES.BSCI_CHAT_LINE:
                case BSCI_MESSAGE_CODES.BSCI_INSTANT_RECALL_ANS:
                case BSCI_MESSAGE_CODES.BSCI_PRESET_REQ:
                case BSCI_MESSAGE_CODES.BSCI_PRESET_ANS:
                case BSCI_MESSAGE_CODES.BSCI_AUDIO_FILELIST:
                case BSCI_MESSAGE_CODES.BSCI_BANDWIDTH_VALUES:
                case BSCI_MESSAGE_CODES.BSCI_NET_UPDATE_REJECTED:
                case BSCI_MESSAGE_CODES.BSCI_USID_CHANGED:
                case BSCI_MESSAGE_CODES.BSCI_PAGING_CONFIG_UPDATE:
                case BSCI_MESSAGE_CODES.BSCI_ALL_PORTAUTH_DATA:
                case BSCI_MESSAGE_CODES.BSCI_INSTANT_RECALL_ANS_EX:
                case BSCI_MESSAGE_CODES.BSCI_ASSET_ALERT_STATE:
                case BSCI_MESSAGE_CODES.BSCI_CHAT_PICTURE: // For CHW only
                case BSCI_MESSAGE_CODES.BSCI_LOGON_COMPLETE: // For CHW only
                    return true;
                case BSCI_MESSAGE_CODES.BSCI_MODULE_MESSAGE:
                    // The module ID is read as an Int32 at byte offset 8, so the buffer must hold
                    // at least 12 bytes for a module message.
                    int module = MarshalUtils.Int32FromBytes(buffer, 8);
                    // Accepts only the values 0xF << 24 (0x0F000000) and 27 << 24 (0x1B000000);
                    // the lower 24 bits must be zero to match.
                    return (module == (0xf << 24) || module == (27 << 24));
                case BSCI_MESSAGE_CODES.BSCI_AUDIO_BLOCK: // Rios has both RS-control and CHW using callbacks
                case BSCI_MESSAGE_CODES.BSCI_AUDIO_BLOCK_EX: // Rios has both RS-control and CHW using callbacks
                    // Audio blocks go to this side only when the call returns 0, and to CHW only
                    // when it returns 1, so with those two results exactly one side takes them.
                    return (RiosScreen.RC_IsUsingNAudio() == 0); // Only RS-control uses this
                default:
                    return false;
            }
        } // Is_used_by_rscontrol

        /// <summary>
        /// Unlike IsUsedByRSControl, the default here is true, so the switch lists the codes CHW
        /// does not take rather than the ones it does.
        /// </summary>
        public static bool IsUsedByCHW(BSCI_MESSAGE_CODES msgCode)
        {
            switch (msgCode)
            {
                case BSCI_MESSAGE_CODES.BSCI_COMMDB_ANS:
                case BSCI_MESSAGE_CODES.BSCI_INSTANT_RECALL_ANS:
                case BSCI_MESSAGE_CODES.BSCI_PRESET_REQ:
                case BSCI_MESSAGE_CODES.BSCI_PRESET_ANS:
                case BSCI_MESSAGE_CODES.BSCI_AUDIO_FILELIST:
                case BSCI_MESSAGE_CODES.BSCI_BANDWIDTH_VALUES:
                case BSCI_MESSAGE_CODES.BSCI_PAGING_CONFIG_UPDATE:
                case BSCI_MESSAGE_CODES.BSCI_INSTANT_RECALL_ANS_EX:
                case BSCI_MESSAGE_CODES.BSCI_ASSET_ALERT_STATE:
                    return false;
                case BSCI_MESSAGE_CODES.BSCI_CHAT_PICTURE: // For CHW only
                    return true;
                case BSCI_MESSAGE_CODES.BSCI_AUDIO_BLOCK: // Rios has both RS-control and CHW using callbacks
                case BSCI_MESSAGE_CODES.BSCI_AUDIO_BLOCK_EX: // Rios has both RS-control and CHW using callbacks
                    return (RiosScreen.RC_IsUsingNAudio() == 1); // Only CHW uses this
                default:
                    // Any code not named above, including those IsUsedByRSControl also accepts,
                    // goes to CHW.
                    return true;
            }
        } // IsUsedByCHW
    }

    /// <summary>
    /// One configuration item; its type, taken from bits 16–23 of the item code, controls how the
    /// type buffer is laid out and how values are parsed, formatted and range-checked.
    /// </summary>
    public class TCFGItem
    {
        string m_name;
        UInt32 m_code;
        /// <summary>
        /// Carries CFGITEM_FLAGS bits; GetBuffer rewrites the name/type and empty-value bits on
        /// output to match the form it writes.
        /// </summary>
        UInt16 m_flags;
        /// <summary>
        /// Raw value bytes; for choice types only byte 0 is used as the choice index, and for
        /// integer types the first 4 bytes are used.
        /// </summary>
        byte[] m_valueBuffer;
        /// <summary>
        /// Sizes are kept as UInt16, so each buffer is limited to 65535 bytes.
        /// </summary>
        UInt16 m_valueBufferSize;
        /// <summary>
        /// Type-specific metadata: an 8-byte low/high range for integers, a 2-byte length plus
        /// '|'-separated choice text for choices, a 4-byte header plus text for batch choices, or a
        /// 0xff marker plus 16 GUID bytes for images.
        /// </summary>
        byte[] m_typeBuffer;
        UInt16 m_typeBufferSize;
        /// <summary>
        /// Written at the start of every profile file; its length fixes the offsets of the flag
        /// byte, size field, key and data in both file methods.
        /// </summary>
        public const string ID_STR = "RIOS Port Profile\0. Xxxxx Yyyyyyyyyyy . ZzZzzz Corporation . \r\n\n\n\n";
        public CFGItemDef CICode { get { return (CFGItemDef)m_code; } }

        public TCFGItem()
        {
            m_valueBufferSize = 0;
            m_typeBufferSize = 0;
            m_typeBuffer = null;
            m_valueBuffer = null;
            m_code = 0;
            m_flags = 0;
            m_name = "";
        }

        public override string ToString()
        {
            return string.Format("ItemCode={0} Name={1} Value={2}", CICode, m_name, GetStr("<default>"));
        }

        /// <summary>
        /// Deep copy: both buffers are reallocated and copied, so later changes to Src do not reach
        /// this item; an empty source buffer leaves null here.
        /// </summary>
        public void Assign(TCFGItem Src)
        {
            m_name = Src.m_name;
            m_code = Src.m_code;
            m_flags = Src.m_flags;

            m_valueBufferSize = Src.m_valueBufferSize;
            if (m_valueBufferSize != 0)
            {
                m_valueBuffer = new byte[m_valueBufferSize];
            }
            else
            {
                m_valueBuffer = null;
            }
            if (m_valueBufferSize != 0) System.Buffer.BlockCopy(Src.m_valueBuffer, 0, m_valueBuffer, 0, m_valueBufferSize);

            m_typeBufferSize = Src.m_typeBufferSize;
            if (m_typeBufferSize != 0)
            {
                m_typeBuffer = new byte[m_typeBufferSize];
            }
            else
            {
                m_typeBuffer = null;
            }
            if (m_typeBufferSize != 0) System.Buffer.BlockCopy(Src.m_typeBuffer, 0, m_typeBuffer, 0, m_typeBufferSize);
        }

        public void SetName(string name) { m_name = name; }
        public string GetName() { return m_name; }
        /// <summary>
        /// Drops every digit and turns '|' into a backslash; e.g. "Audio|Gain2" becomes
        /// "Audio\Gain".
        /// </summary>
        public string GetDisplayName()
        {
            string name = "";
            for (int i = 0; i < m_name.Length; i++)
            {
                if (m_name[i] < '0' || m_name[i] > '9')
                {
                    if (m_name[i] != '|')
                    {
                        name = name + m_name[i];
                    }
                    else
                    {
                        name = name + "\\";
                    }
                }
            }
            return name;
        }

        /// <summary>
        /// Serialises the item as code (4 bytes) and flags (2 bytes), then, in long form, the name
        /// length (2), the name and the type buffer, and finally the value when includeValue is
        /// set; the short form puts the value right after the flags.
        /// </summary>
        public void GetBuffer(ref byte[] buffer, ref UInt32 size, bool shortForm, bool includeValue)
        {
            ushort valueoffset = (ushort)(shortForm ? 0 : sizeof(UInt16) + m_name.Length + m_typeBufferSize);
            // Example, long form with value: name "Vol", an 8-byte type buffer and a 4-byte value
            // give valueoffset 2+3+8 = 13 and size 4+2+13+4 = 23.
            size = (UInt32)(4 + sizeof(UInt16) + valueoffset + (includeValue ? m_valueBufferSize : 0));
            buffer = new Byte[size];

            MarshalUtils.Int32ToBytes((UInt32)m_code, buffer, 0);

            UInt16 flags = m_flags;
            // The flag bits are forced to describe the layout actually written, so a reader's
            // BuildCFGItem takes the matching branch whatever m_flags held.
            if (shortForm)
            {
                flags &= (UInt16)~CFGITEM_FLAGS.CFGITEMFLAG_NAME_TYPE_FIELDS;
            }
            else
            {
                flags |= (UInt16)CFGITEM_FLAGS.CFGITEMFLAG_NAME_TYPE_FIELDS;
            }
            if (includeValue)
            {
                flags &= (UInt16)~CFGITEM_FLAGS.CFGITEMFLAG_EMPTY_VALUE;
            }
            else
            {
                flags |= (UInt16)CFGITEM_FLAGS.CFGITEMFLAG_EMPTY_VALUE;
            }
            MarshalUtils.Int16ToBytes((UInt16)flags, buffer, 4);
            UInt16 nameLength = (UInt16)m_name.Length;

            if (!shortForm)
            {
                MarshalUtils.Int16ToBytes((UInt16)nameLength, buffer, 6);
                // The name length written is the character count, and that many bytes are copied
                // from the converted name.
                System.Buffer.BlockCopy(MarshalUtils.ToByteArray(m_name), 0, buffer, 6 + sizeof(UInt16), nameLength);
                if (m_typeBufferSize != 0) System.Buffer.BlockCopy(m_typeBuffer, 0, buffer, (6 + sizeof(UInt16) + nameLength), m_typeBufferSize);
            }
            if (includeValue)
            {
                // The value starts right after the name and type fields, or at offset 6 in short
                // form, because valueoffset is 0 there.
                if (m_valueBufferSize != 0) System.Buffer.BlockCopy(m_valueBuffer, 0, buffer, (4 + sizeof(UInt16) + valueoffset), m_valueBufferSize);
            }
        }

        public UInt16 GetFlags() { return m_flags; }
        public UInt32 GetItemCode() { return m_code; }
        public void SetFlags(UInt16 flags) { m_flags = flags; }
        public void SetItemCode(UInt32 itemCode)
        {
            m_code = itemCode;
        }

        /// <summary>
        /// Replaces the value with a fresh copy of the first Size bytes of pBuffer, so callers can
        /// reuse their buffer afterwards.
        /// </summary>
        public void UpdateValueBuffer(byte[] pBuffer, UInt32 Size)
        {
            m_valueBuffer = new Byte[Size];
            System.Buffer.BlockCopy(pBuffer, 0, m_valueBuffer, 0, (int)Size);
            m_valueBufferSize = (UInt16)Size;
        }

        public void UpdateTypeBuffer(byte[] pBuffer, UInt32 Size)
        {
            m_typeBuffer = new Byte[Size];
            System.Buffer.BlockCopy(pBuffer, 0, m_typeBuffer, 0, (int)Size);
            m_typeBufferSize = (UInt16)Size;
        }

        public UInt32 GetTypeBufferSize()
        {
            return m_typeBufferSize;
        }

        public Byte[] GetTypeBuffer()
        {
            return m_typeBuffer;
        }

        public UInt32 GetValueBufferSize()
        {
            return m_valueBufferSize;
        }

        public Byte[] GetValueBuffer()
        {
            return m_valueBuffer;
        }

        /// <summary>
        /// Parses what follows the 6-byte code/flags header: when nameAndType is set, a 2-byte name
        /// length, the ASCII name and a type block whose shape depends on the item type; all bytes
        /// left after that become the value. Returns false when the input is too short for a
        /// declared length. SetItemCode must come first because the type is read from m_code.
        /// </summary>
        public bool SetNameAndBuffers(Byte[] buffer, UInt32 size, bool nameAndType, bool noValue)
        {
            int offset = 0;

            if (nameAndType)
            {
                // Each length read is checked against the bytes still left before it is used, and
                // size is reduced as fields are consumed, so it always counts the bytes remaining
                // from offset.
                if (size < sizeof(UInt16)) return false;
                int nameLength = MarshalUtils.Int16FromBytes(buffer);
                size -= sizeof(UInt16);
                offset += sizeof(UInt16);
                if (size < nameLength) return false;
                Byte[] nameBuf = new Byte[nameLength + 1];
                nameBuf[nameLength] = 0;
                System.Buffer.BlockCopy(buffer, offset, nameBuf, 0, nameLength);
                string name = Encoding.ASCII.GetString(nameBuf, 0, nameLength);
                SetName(name);
                size -= (UInt32)nameLength;
                offset += nameLength;

                // Bits 16–23 of the item code select the type; types without a case here have no
                // type block, so everything after the name becomes the value.
                CI_TYPES type = ((CI_TYPES)((m_code >> 16) & 0xff));
                switch (type)
                {
                    case CI_TYPES.PARA_INTEGER:
                        if (size < 8) return false;
                        m_typeBuffer = new Byte[8];
                        m_typeBufferSize = 8;
                        System.Buffer.BlockCopy(buffer, offset, m_typeBuffer, 0, 8);
                        size -= 8;
                        offset += 8;
                        break;
                    // The type block is the 2-byte length itself plus that many bytes of choice
                    // text, which is why two is added to every size and offset.
                    case CI_TYPES.PARA_CHOOSE:
                        if (size < 2) return false;
                        ushort choiceStringLength = (ushort)MarshalUtils.Int16FromBytes(buffer, offset);
                        if (choiceStringLength > size) return false;
                        m_typeBuffer = new Byte[choiceStringLength + 2];
                        m_typeBufferSize = (ushort)(choiceStringLength + 2);
                        System.Buffer.BlockCopy(buffer, offset, m_typeBuffer, 0, choiceStringLength + 2);
                        size -= (ushort)(choiceStringLength + 2);
                        offset += (int)(choiceStringLength + 2);
                        break;
                    // Same as a plain choice, but the header is 4 bytes with the text length in
                    // its first 2 bytes.
                    case CI_TYPES.PARA_BATCHCHOOSE:
                        if (size < 4) return false;
                        ushort batchChoiceLength = (ushort)MarshalUtils.Int16FromBytes(buffer, offset);
                        if (batchChoiceLength > size) return false;
                        m_typeBuffer = new Byte[batchChoiceLength + 4];
                        m_typeBufferSize = (ushort)(batchChoiceLength + 4);
                        System.Buffer.BlockCopy(buffer, offset, m_typeBuffer, 0, batchChoiceLength + 4);
                        size -= (ushort)(batchChoiceLength + 4);
                        offset += (int)(batchChoiceLength + 4);
                        break;
					// With no bytes left, no type block is set. A header of 0 gets a fresh 17-byte
					// block (0xff followed by a new random GUID); a header of 0xff copies an
					// existing 17-byte block; any other header rejects the item.
					case CI_TYPES.PARA_IMAGE:
						if (size != 0)
						{
							int header = buffer[offset];
							switch (header)
							{
								case 0:
									var guid = Guid.NewGuid().ToByteArray();
									m_typeBufferSize = 17;
									m_typeBuffer = new Byte[m_typeBufferSize];
									var imageBuffer = m_typeBuffer;
									imageBuffer[0] = 0xff;
									System.Buffer.BlockCopy(guid, 0, imageBuffer, 1, 16);
									break;
								case 0xff:
									if (size < 1 + 16) return false;
									m_typeBufferSize = 17;
									m_typeBuffer = new Byte[m_typeBufferSize];
									System.Buffer.BlockCopy(buffer, offset, m_typeBuffer, 0, 17);
									size -= 17;
									offset += 17;
									break;
								default:
									return false;
							}
						}
						break;
                }
            }
            // Whatever is left, which may be nothing, is the value; zero bytes leave the value
            // buffer null with size 0.
            if (size != 0)
            {
                m_valueBuffer = new Byte[size];
                System.Buffer.BlockCopy(buffer, offset, m_valueBuffer, 0, (int)size);
            }
            else
            {
                m_valueBuffer = null;
            }
            m_valueBufferSize = (UInt16)size;
            return true;
        }

        /// <summary>
        /// Reads the value as an int for the item's type, returning defaultValue when the buffer is
        /// too short or the type is not handled. A string value is parsed with Int32.Parse, which
        /// throws on text that is not a number.
        /// </summary>
        public int GetInt(int defaultValue)
        {
            int value = defaultValue;
            switch (((CI_TYPES)((m_code >> 16) & 0xff)))
            {
                case CI_TYPES.PARA_STRING:
                    if (m_valueBuffer == null) return defaultValue;
                    value = Int32.Parse(Encoding.ASCII.GetString(m_valueBuffer, 0, m_valueBuffer.Length));
                    break;
                case CI_TYPES.PARA_INTEGER:
                    if (m_valueBufferSize >= 4)
                    {
                        value = MarshalUtils.Int32FromBytes(m_valueBuffer);
                    }
                    break;
                case CI_TYPES.PARA_CHOOSE:
                    // For choice types the result is the stored choice index, not the choice text.
                    if (m_valueBufferSize > 0)
                        value = (int)m_valueBuffer[0];
                    break;
                case CI_TYPES.PARA_BATCHCHOOSE:
                    if (m_valueBufferSize > 0)
                        value = (int)m_valueBuffer[0];
                    break;
            }
            return value;
        }

        /// <summary>
        /// Formats the value as text: strings decode as ASCII, integers print as numbers, plain
        /// choices resolve to their label, and batch choices print as a number.
        /// </summary>
        public string GetStr(string defaultValue)
        {
            string value = defaultValue;
            switch (((CI_TYPES)((m_code >> 16) & 0xff)))
            {
                case CI_TYPES.PARA_STRING:
                    // An empty string item gives "" rather than defaultValue.
                    if (m_valueBuffer == null || m_valueBuffer.Length < 1) return "";
                    value = Encoding.ASCII.GetString(m_valueBuffer, 0, m_valueBufferSize);
                    break;
                case CI_TYPES.PARA_INTEGER:
                    if (m_valueBufferSize >= 4)
                    {
                        return MarshalUtils.Int32FromBytes(m_valueBuffer).ToString();
                    }
                    break;
                case CI_TYPES.PARA_CHOOSE:
                    // The choice text is taken from the type buffer after its 2-byte length, and
                    // byte 0 of the value is the index into it.
                    if (m_typeBufferSize > 2 && m_valueBufferSize > 0)
                    {
                        int lengthChoiceString = MarshalUtils.Int16FromBytes(m_typeBuffer);
                        if (m_typeBufferSize >= lengthChoiceString + 2)
                        {
                            return GetChoice(Encoding.ASCII.GetString(m_typeBuffer, 2, lengthChoiceString), m_valueBuffer[0]);
                        }
                    }
                    break;
                case CI_TYPES.PARA_BATCHCHOOSE:
                    // A 4-byte value prints as an Int32; a shorter non-empty value prints only its
                    // first byte.
                    if (m_valueBufferSize >= 4)
                        return (MarshalUtils.Int32FromBytes(m_valueBuffer).ToString());
                    if (m_valueBufferSize > 0)
                        return m_valueBuffer[0].ToString();
                    break;
            }
            return value;
        }

        /// <summary>
        /// Stores value in the form the type needs, silently ignoring values the type buffer does
        /// not allow; other types are left unchanged.
        /// </summary>
        public void SetInt(int value)
        {
            CI_TYPES type = ((CI_TYPES)((m_code >> 16) & 0xff));
            switch (type)
            {
                case CI_TYPES.PARA_STRING:
                    string sVal = value.ToString();
                    UpdateValueBuffer(MarshalUtils.ToByteArray(sVal), (UInt32)sVal.Length);
                    break;
                case CI_TYPES.PARA_INTEGER:
                    // Only an 8-byte type buffer holding an inclusive low/high range is accepted;
                    // e.g. with range 0..100, 50 is stored and 150 is dropped.
                    if (m_typeBufferSize == 8)
                    {
                        Byte[] nBuf = new Byte[4];
                        MarshalUtils.Int32ToBytes((UInt32)value, nBuf, 0);
                        int low = MarshalUtils.Int32FromBytes(m_typeBuffer, 0);
                        int high = MarshalUtils.Int32FromBytes(m_typeBuffer, 4);
                        if (low <= value && high >= value)
                        {
                            UpdateValueBuffer(nBuf, 4);
                        }
                    }
                    break;
                case CI_TYPES.PARA_CHOOSE:
                    Byte[] nBuf2 = new Byte[4];
                    MarshalUtils.Int32ToBytes((UInt32)value, nBuf2, 0);
                    // Only the low byte is stored and compared with the choice count; e.g. with
                    // "Off|On|" (2 choices), 1 is stored, 2 is dropped, and 257 passes as 1.
                    if (((byte)value & 0xff) < GetNumChoices())
                    {
                        UpdateValueBuffer(nBuf2, 1);
                    }
                    break;
                case CI_TYPES.PARA_BATCHCHOOSE:
                    Byte[] nBuf3 = new Byte[4];
                    MarshalUtils.Int32ToBytes((UInt32)value, nBuf3, 0);
                    if (((byte)value & 0xff) < GetNumChoices())
                    {
                        UpdateValueBuffer(nBuf3, 1);
                    }
                    break;
            }
        }

        /// <summary>
        /// Like SetInt, but takes text: string items store it as is, and every other type first
        /// parses it as an int, so non-numeric text throws even before the type is checked.
        /// </summary>
        public void SetStr(string value)
        {
            // String items skip parsing here, because their text need not be a number.
            int new_int = ((CI_TYPES)((m_code >> 16) & 0xff)) == CI_TYPES.PARA_STRING ? 0 : Int32.Parse(value);
            Byte[] nBuf = new Byte[4];
            MarshalUtils.Int32ToBytes((UInt32)new_int, nBuf, 0);
            CI_TYPES type = ((CI_TYPES)((m_code >> 16) & 0xff));
            switch (type)
            {
                case CI_TYPES.PARA_STRING:
                    UpdateValueBuffer(MarshalUtils.ToByteArray(value), (UInt32)value.Length);
                    break;
                case CI_TYPES.PARA_INTEGER:
                    if (m_typeBufferSize == 8)
                    {
                        int low = MarshalUtils.Int32FromBytes(m_typeBuffer, 0);
                        int high = MarshalUtils.Int32FromBytes(m_typeBuffer, 4);
                        if (low <= new_int && high >= new_int)
                        {
                            UpdateValueBuffer(nBuf, 4);
                        }
                    }
                    break;
                case CI_TYPES.PARA_CHOOSE:
                    if (((byte)new_int & 0xff) < GetNumChoices())
                    {
                        UpdateValueBuffer(nBuf, 1);
                    }
                    break;
                case CI_TYPES.PARA_BATCHCHOOSE:
                    if (((byte)new_int & 0xff) < GetNumChoices())
                    {
                        UpdateValueBuffer(nBuf, 1);
                    }
                    break;
            }
        }

        /// <summary>
        /// Counts '|' characters in the choice text, so each choice is taken to end with a bar;
        /// e.g. "Off|On|" gives 2. Returns 0 when there is no type buffer or the stored length
        /// exceeds it.
        /// </summary>
        public byte GetNumChoices()
        {
            uint numChoices = 0;
            if (m_typeBufferSize >= 2)
            {
                int lengthChoiceString = MarshalUtils.Int16FromBytes(m_typeBuffer);
                if (lengthChoiceString > 0 && m_typeBufferSize >= lengthChoiceString + 2)
                {
                    string s = Encoding.ASCII.GetString(m_typeBuffer, 2, (int)lengthChoiceString);
                    uint last = 0;
                    for (uint i = last; i < s.Length; i++)
                    {
                        if (s[(int)i] == '|')
                        {
                            numChoices += 1;
                        }
                    }
                }
            }
            return (byte)numChoices;
        }

        /// <summary>
        /// Skips choice bars to reach the wanted entry, then returns the text up to the next bar;
        /// e.g. "Off|On|" with choice 1 returns "On".
        /// </summary>
        public string GetChoice(string choiceString, byte choice)
        {
            string ret = "";
            for (int i = 0; i < choice; i++)
            {
                int ibar = choiceString.IndexOf("|");
                if (ibar > -1)
                {
                    choiceString = choiceString.Substring(ibar + 1, choiceString.Length - (ibar + 1));
                }
            }
            // When no bar follows the selected entry, or choice runs past the last bar, the result
            // is "".
            int icor = choiceString.IndexOf("|");
            if (icor > -1)
            {
                ret = choiceString.Substring(0, icor);
            }
            return ret;
        }

        /// <summary>
        /// Reads the choice text from this item's type buffer and resolves the index against it;
        /// returns "" when the type buffer is missing or too short.
        /// </summary>
        public string GetChoice(byte choice)
        {
            if (m_typeBufferSize >= 2)
            {
                int lengthChoiceString = MarshalUtils.Int16FromBytes(m_typeBuffer);
                if (m_typeBufferSize >= lengthChoiceString + 2)
                {
                    return GetChoice(Encoding.ASCII.GetString(m_typeBuffer, 2, lengthChoiceString), choice);
                }
            }
            return "";
        }
        /// <summary>
        /// Builds an item from exactly Size bytes laid out as GetBuffer writes them; returns null
        /// when Size is under the 6-byte header or when SetNameAndBuffers rejects the rest.
        /// </summary>
        public static TCFGItem BuildCFGItem(Byte[] pBuffer, int Size)
        {
            if (Size < 6) return null;
            TCFGItem item = new TCFGItem();
            UInt32 ItemCode = (UInt32)MarshalUtils.Int32FromBytes(pBuffer);
            item.SetItemCode(ItemCode);
            Int16 Flags = MarshalUtils.Int16FromBytes(pBuffer, 4);
            item.SetFlags((ushort)Flags);
            Byte[] bufPtr = new Byte[Size - 6];
            System.Buffer.BlockCopy(pBuffer, 6, bufPtr, 0, Size - 6);
            return item.SetNameAndBuffers(bufPtr, (UInt32)(Size - 6), ((Flags & (ushort)CFGITEM_FLAGS.CFGITEMFLAG_NAME_TYPE_FIELDS) != 0), (Flags & (ushort)CFGITEM_FLAGS.CFGITEMFLAG_EMPTY_VALUE) != 0) ? item : null;
        }

        /// <summary>
        /// Reads one length-prefixed item and shrinks buf and Size past it, replacing buf with a
        /// new array each time so the next call starts at offset 0. Example: Size 30 with prefix 23
        /// gives Size 26, then an item from 23 bytes, leaving Size 3.
        /// </summary>
        public static TCFGItem GetCFGItemFromBuffer(ref byte[] buf, ref int Size)
        {
            if (Size < 4) return null;
            int dataLen = MarshalUtils.Int32FromBytes(buf);
            Size -= 4;
            byte[] discard = new byte[Size];
            System.Buffer.BlockCopy(buf, 4, discard, 0, Size);
            buf = discard;
            // On failure the 4-byte prefix has already been removed from buf, but the item bytes
            // have not.
            if (dataLen > Size) return null;
            TCFGItem CFGItem = BuildCFGItem(buf, dataLen);
            if (CFGItem != null)
            {
                Size -= dataLen;
                discard = new byte[Size];
                System.Buffer.BlockCopy(buf, dataLen, discard, 0, Size);
                buf = discard;
            }
            return CFGItem;
        }

		/// <summary>
		/// Reads a batch ID and an item count, then that many length-prefixed items; any bad item
		/// makes the whole batch null.
		/// </summary>
		public static TBatchItem? GetBatchFromBuffer(ref byte[] buf, ref int Size)
        {
            if (Size < 8) return null;
			TBatchItem BatchItem = new TBatchItem();
			BatchItem.CFGItems = new Dictionary<uint, TCFGItem>();
			BatchItem.BatchID = (uint)MarshalUtils.Int32FromBytes(buf);
            int nCFGItems = MarshalUtils.Int32FromBytes(buf, 4);
            Size -= 8;
            byte[] discard = new byte[Size];
            System.Buffer.BlockCopy(buf, 8, discard, 0, Size);
            buf = discard;
            for (int i = 0; i < nCFGItems; i++)
            {
                TCFGItem CFGItem = GetCFGItemFromBuffer(ref buf, ref Size);
                if (CFGItem == null) return null;
                // Items are keyed by item code, so two items with the same code make
                // Dictionary.Add throw.
                BatchItem.CFGItems.Add(CFGItem.GetItemCode(), CFGItem);
            }
            return BatchItem;
        }

        /// <summary>
        /// Parses a whole profile buffer: a 4-byte batch count followed by that many batches;
        /// returns null on any bad batch, and a repeated batch ID makes Add throw.
        /// </summary>
        public static Dictionary<UInt32, TBatchItem> GetBatchItemsFromBuffer(byte[] buf, int Size)
        {
            if (Size < sizeof(UInt32)) return null;
            int loop = MarshalUtils.Int32FromBytes(buf);
            Size -= 4;
            Byte[] buffer = new Byte[Size];
            System.Buffer.BlockCopy(buf, sizeof(UInt32), buffer, 0, Size);
            buf = buffer;
            Dictionary<uint, TBatchItem> BatchItems = new Dictionary<uint, TBatchItem>();
            for (UInt32 i = 0; i < loop; i++)
            {
                TBatchItem? BatchItem = GetBatchFromBuffer(ref buf, ref Size);
                if (BatchItem == null) return null;
                BatchItems.Add(BatchItem.Value.BatchID, BatchItem.Value);
            }
            return BatchItems;
        }

        /// <summary>
        /// Unwraps a profile file laid out as the ID string, one flag byte, a 4-byte data size,
        /// then, when bit 0 of the flag is set, a 128-byte key followed by key-shifted data, or
        /// else the plain data.
        /// </summary>
        public static bool GetProfileBufferFromFileBuffer(Byte[] buf, int Size, ref Byte[] ProfileBuffer, ref int ProfileBufferSize)
        {
            bool encrypted = false;
            int idSize = ID_STR.Length;
            ProfileBuffer = new Byte[0];
            ProfileBufferSize = 0;
            // Needs at least the ID, the flag byte and the size field; the outputs are set to
            // empty first, so a false return leaves them empty.
            if (Size < idSize + 5) return false;
            Encoding.ASCII.GetString(buf, 0, idSize);
            encrypted = (buf[idSize] & 0x01) != 0;
            int dataSize = MarshalUtils.Int32FromBytes(buf, idSize + 1);

            if (encrypted)
            {
                // Keyed data may be followed by extra bytes, as long as the key plus dataSize fit
                // inside Size.
                if (dataSize > Size - (idSize + 5 + 128)) return false;
                ProfileBuffer = new Byte[dataSize];
                System.Buffer.BlockCopy(buf, idSize + 5 + 128, ProfileBuffer, 0, dataSize);
                ProfileBufferSize = dataSize;
                for (int i = 0; i < dataSize; i++)
                {
                    // Undoes the encoding by subtracting the key byte at i mod 128, with byte
                    // arithmetic wrapping; e.g. stored 0x05 minus key 0xF5 gives 0x10.
                    ProfileBuffer[i] -= buf[idSize + 5 + i % 128];
                }

                return true;
            }
            // Unkeyed data must fill the file exactly to the end, with no trailing bytes.
            if (dataSize != Size - 5 - idSize) return false;
            ProfileBuffer = new Byte[dataSize];
            System.Buffer.BlockCopy(buf, idSize + 5, ProfileBuffer, 0, dataSize);
            ProfileBufferSize = dataSize;
            return true;
        }

        /// <summary>
        /// Builds the file format that GetProfileBufferFromFileBuffer reads; key must hold at least
        /// 128 bytes when Encrypt is set, and only its first 128 are used.
        /// </summary>
        public static void GetFileBufferFromProfileBuffer(Byte[] buf, UInt32 Size, ref Byte[] FileBuffer, ref UInt32 FileBufferSize, bool Encrypt, byte[] key)
        {
            Byte[] idDat;

            idDat = MarshalUtils.ToByteArray(ID_STR);
            int idSize = ID_STR.Length;
            FileBufferSize = Size + (UInt32)idSize + 5;
            if (Encrypt) FileBufferSize += 128;
            FileBuffer = new Byte[FileBufferSize];
            System.Buffer.BlockCopy(idDat, 0, FileBuffer, 0, idSize);
            System.Buffer.BlockCopy(idDat, 0, FileBuffer, 0, idSize);
            FileBuffer[idSize] = (Byte)(Encrypt ? 0x01 : 0x00);
            MarshalUtils.Int32ToBytes(Size, FileBuffer, idSize + 1);
            // The data is placed at the very end of the file, so with Encrypt the 128-byte key
            // sits between the size field and the data.
            System.Buffer.BlockCopy(buf, 0, FileBuffer, (int)(FileBufferSize - Size), (int)Size);
            if (Encrypt)
            {
                System.Buffer.BlockCopy(key, 0, FileBuffer, (int)FileBufferSize - ((int)Size + 128), 128);
                for (UInt32 i = 0; i < Size; i++)
                {
                    // Each data byte gets key[i mod 128] added, with overflow dropped; e.g. 0x10 +
                    // 0xF5 stores 0x05.
                    FileBuffer[(int)(FileBufferSize + i - Size)] = (Byte)(FileBuffer[(int)(FileBufferSize + i - Size)] + key[i % 128]);
                }
            }
        }
        #region Add buffer

        /// <summary>
        /// Appends a 4-byte length and the item's long form (name and type) to buf and advances
        /// Size; no value bytes are written, and the empty-value flag is set.
        /// </summary>
        public static void AddCFGItemToBuffer(TCFGItem CFGItem, ref byte[] buf, ref UInt32 Size)
        {
            Byte[] aux_buf = null;
            UInt32 aux_size = 0;
            CFGItem.GetBuffer(ref aux_buf, ref aux_size, false, false);
            Array.Resize(ref buf, (int)(Size + aux_size + sizeof(Int32)));
            System.Buffer.BlockCopy(aux_buf, 0, buf, (int)Size + sizeof(Int32), (int)aux_size);
            // The length prefix is written after the item bytes but into the 4 bytes reserved in
            // front of them, matching what GetCFGItemFromBuffer expects.
            MarshalUtils.Int32ToBytes(aux_size, buf, (int)Size);
            Size += aux_size + sizeof(UInt32);
        }

        /// <summary>
        /// Appends the batch ID and item count, then each item through AddCFGItemToBuffer, matching
        /// the layout GetBatchFromBuffer reads.
        /// </summary>
        public static void AddBatchItemToBuffer(TBatchItem BatchItem, ref byte[] buf, ref UInt32 Size)
        {
            Array.Resize(ref buf, (int)Size + 8);
            MarshalUtils.Int32ToBytes(BatchItem.BatchID, buf, (int)Size);
            MarshalUtils.Int32ToBytes((UInt32)BatchItem.CFGItems.Count, buf, (int)Size + 4);
            Size += 8;
            IEnumerator<KeyValuePair<UInt32, TCFGItem>> It = BatchItem.CFGItems.GetEnumerator();
            while (It.MoveNext())
            {
                TCFGItem CFGItem = It.Current.Value;
                if (CFGItem != null)
                {
                    AddCFGItemToBuffer(CFGItem, ref buf, ref Size);
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Holds one parsed profile; batch 0 is the main batch that all get and set calls work on.
    /// </summary>
    public class TRPP
    {
		Dictionary<uint, TBatchItem> m_batches;
		/// <summary>
		/// TBatchItem is a struct, so this is a copy, but its CFGItems dictionary is the same
		/// object as the one in m_batches; item changes made here therefore show up in
		/// GetFileBuffer.
		/// </summary>
		TBatchItem? m_mainBatch;
        /// <summary>
        /// Filled with random bytes once per instance; GetFileBuffer uses only its first 128 bytes
        /// as the file key.
        /// </summary>
        byte[] m_key = new byte[1024];

        public TRPP()
        {
            m_batches = null;
            Random rand = new Random();
            rand.NextBytes(m_key);
        }

        /// <summary>
        /// Returns true only when the file unwraps, every batch parses, and a batch with ID 0
        /// exists.
        /// </summary>
        public bool LoadProfile(byte[] fileBuffer, int fileSize)
        {
            // State is cleared first, so a failed load never leaves a stale main batch behind.
            m_batches = null;
            m_mainBatch = null;
            Byte[] profileBuffer = null;
            int profileBufferSize = 0;
            if (TCFGItem.GetProfileBufferFromFileBuffer(fileBuffer, fileSize, ref profileBuffer, ref profileBufferSize))
            {
                m_batches = TCFGItem.GetBatchItemsFromBuffer(profileBuffer, profileBufferSize);
                if (m_batches != null && m_batches.ContainsKey(0))
                {
                    m_mainBatch = m_batches[0];
                }
				return m_mainBatch != null;
            }
            return false;
        }

        /// <summary>
        /// A missing main batch or item code gives defaultValue; otherwise the item's own
        /// conversion applies, including its defaultValue fallbacks.
        /// </summary>
        public int GetInt(uint itemID, int defaultValue)
        {
            if (m_mainBatch == null) return defaultValue;
            TCFGItem CFGItem = m_mainBatch.Value.CFGItems.ContainsKey(itemID) ? m_mainBatch.Value.CFGItems[itemID] : null;
            if (CFGItem == null) return defaultValue;
            return CFGItem.GetInt(defaultValue);
        }
        public string GetStr(uint itemID, string defaultValue)
        {
            if (m_mainBatch == null) return defaultValue;
            TCFGItem CFGItem = m_mainBatch.Value.CFGItems.ContainsKey(itemID) ? m_mainBatch.Value.CFGItems[itemID] : null;
            if (CFGItem == null) return defaultValue;
            return CFGItem.GetStr(defaultValue);
        }

        /// <summary>
        /// Unknown item codes and a missing main batch are ignored; range and choice checks are
        /// those of TCFGItem.SetStr.
        /// </summary>
        public void SetStr(uint itemID, string value)
        {
            if (m_mainBatch == null) return;
            TCFGItem CFGItem = m_mainBatch.Value.CFGItems.ContainsKey(itemID) ? m_mainBatch.Value.CFGItems[itemID] : null;
            if (CFGItem != null)
            {
                CFGItem.SetStr(value);
            }
        }

        public void SetInt(uint itemID, int value)
        {
            if (m_mainBatch == null) return;
            TCFGItem CFGItem = m_mainBatch.Value.CFGItems.ContainsKey(itemID) ? m_mainBatch.Value.CFGItems[itemID] : null;
            if (CFGItem != null)
            {
                CFGItem.SetInt(value);
            }
        }

		/// <summary>
		/// Returns the live dictionary, not a copy, so changes made by callers go straight into the
		/// profile; null before any load.
		/// </summary>
		public Dictionary<uint, TCFGItem> GetItems()
		{
			if (m_mainBatch == null) return null;
			return m_mainBatch.Value.CFGItems;
		}

        /// <summary>
        /// Serialises every batch into a profile buffer, starting with a 4-byte batch count, and
        /// wraps it in a keyed file; m_batches must be non-null, i.e. after a successful
        /// LoadProfile or after EnsureOperation.
        /// </summary>
        public void GetFileBuffer(ref byte[] fileBuffer, ref uint fileSize)
        {
            UInt32 profileBufferSize = 4;
            byte[] profileBuffer = new byte[profileBufferSize];
            MarshalUtils.Int32ToBytes((uint)m_batches.Count, profileBuffer);
            foreach (KeyValuePair<uint, TBatchItem> batchItem in m_batches)
            {
                TCFGItem.AddBatchItemToBuffer(batchItem.Value, ref profileBuffer, ref profileBufferSize);
            }
            // Encryption is always on here, so the file always carries the 128-byte key.
            TCFGItem.GetFileBufferFromProfileBuffer(profileBuffer, profileBufferSize, ref fileBuffer, ref fileSize, true, m_key);
        }

		/// <summary>
		/// Makes the profile usable without a loaded file by creating batch 0 when needed, holding
		/// one item with code CFGITEM_Global_LEDIntensityTime and flag CFGITEMFLAG_SAVE_EGS but no
		/// name, type or value.
		/// </summary>
		public void EnsureOperation()
		{
			if (m_batches == null)
			{
				m_batches = new Dictionary<uint, TBatchItem>();
			}
			if (m_batches.Count == 0 || m_mainBatch == null)
			{
				var batch = new TBatchItem();
				batch.CFGItems = new Dictionary<uint, TCFGItem>();
				batch.BatchID = 0;
				var noLedsItem = new TCFGItem();
				noLedsItem.SetItemCode((uint)CFGItemDef.CFGITEM_Global_LEDIntensityTime);
				noLedsItem.SetFlags((ushort)CFGITEM_FLAGS.CFGITEMFLAG_SAVE_EGS);
				batch.CFGItems.Add((uint)CFGItemDef.CFGITEM_Global_LEDIntensityTime, noLedsItem);
				m_batches.Add(0, batch);
				m_mainBatch = batch;
			}
		}
    }
}
