/*
 * Backs the dialog that edits a collab team's member list. The constructor copies the team's
 * member ids into an AssetListVM, and every add and delete works on that copy. Only OK writes the
 * copy back, replacing Data.members on the same CollabTeam object that was passed in. Adding
 * members opens a non-modal asset picker placed at WindowRight and WindowTop, which the view fills
 * in from its own position. The Closing command shuts that picker when the dialog goes away.
 */
using System;
using System.Linq;
using BradaVan.Common.Visual.MVVM;
using BradaVan.RIOS.CHWCommon.Assets;
using BradaVan.RIOS.CHWCommon.Dialogs;
using bradavan.rios.gps;

namespace PELDATRA.MapCollab.Team
{
    class MapCollabTeamVM : ViewModelBase
    {
        /// <summary>
        /// At most one picker window is open at a time; this field is null when none is, and the
        /// picker's own Closing handler clears it when the user closes it.
        /// </summary>
        private AssetListPickerView m_assetListPickerView;

        #region Commands

        public GUIAction PickMembersCommand { get; private set; }

        public GUIAction OKCommand { get; private set; }

        public GUIAction ClosingCommand { get; private set; }

        #endregion //Commands

        #region Properties

        public double WindowRight { get; set; }
        public double WindowTop { get; set; }

        public CollabTeam Data { get; private set; }

        public AssetListVM MemberList { get; private set; }

        #endregion //Properties

        internal MapCollabTeamVM(CollabTeam team, IAssetRepository allAssets)
        {
            Data = team;

            MemberList = new AssetListVM(team.members.Select(x => new AssetID(x.asset_id)).ToArray(),
                true, false, allAssets);

            MemberList.DeleteRequested += (s, o) =>
            {
                MemberList.Assets.Remove(o.SelectedAsset);
            };

            MemberList.AddRequested += (s, o) =>
            {
                var vm = new AssetListPickerVM(AssetPickerOptions.NeedNotUseOperational, null, allAssets);

                // A picked asset is added only if no listed asset has an equal AssetID, so picking
                // the same asset twice leaves a single entry.
                vm.AssetPicked += (s2, o2) =>
                {
                    bool isInList = false;
                    foreach (var item in this.MemberList.Assets)
                    {
                        if (item.AssetID.Equals(o2.SelectedAsset.AssetID))
                        {
                            isInList = true;
                            break;
                        }
                    }

                    if (!isInList)
                    {
                        MemberList.Assets.Add(o2.SelectedAsset);
                    }
                };

                // A second add request closes the picker that is already open before it opens a
                // new one bound to the new picker view model.
                if (m_assetListPickerView != null)
                {
                    m_assetListPickerView.Close();
                    m_assetListPickerView = null;
                }

                m_assetListPickerView = new AssetListPickerView();
                m_assetListPickerView.DataContext = vm;
                m_assetListPickerView.Closing += (s3, o3) =>
                {
                    m_assetListPickerView = null;
                };
                // Opens the picker beside the dialog's right edge; both values stay 0 if the
                // view's Loaded handler could not set them.
                m_assetListPickerView.Left = WindowRight;
                m_assetListPickerView.Top = WindowTop;
                m_assetListPickerView.Show();
            };

            PickMembersCommand = new GUIAction(
                x => PickMembers(),
                "Pick Members...");

            OKCommand = new GUIAction(
                x => OK(),
                "OK");

            ClosingCommand = new GUIAction(
                x => Closing());
        }

        private void Closing()
        {
            if (m_assetListPickerView != null)
            {
                m_assetListPickerView.Close();
                m_assetListPickerView = null;
            }
        }

        private void OK()
        {
            // Clearing and then re-adding keeps the same members collection object. Each asset's
            // CPPID becomes the stored asset_id, the reverse of the conversion done in the
            // constructor.
            Data.members.Clear();
            foreach (var a in MemberList.Assets.Select(x => new CollabTeamMember { asset_id = x.AssetID.CPPID }).ToArray())
                Data.members.Add(a);
        }

        private void PickMembers()
        {
        }
    }
}
