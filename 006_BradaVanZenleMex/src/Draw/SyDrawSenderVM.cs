/*
 * Groups drawn items under one sender as a tree view node, and passes hide, show, delete and
 * line-colour changes down to every child. Hide and Show set each child's ItemVisibility before
 * calling it, then set the node's own.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using BradaVan.Common.Visual.MVVM;

namespace BradaVan.ZenleMex.Draw
{
    [Serializable]
    public class SyDrawSenderVM : TreeViewItemViewModel
    {
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public uint SenderID { get; set; }
        private string _senderName;
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string SenderName
        {
            get => _senderName;
            set
            {
                _senderName = value;
                OnPropertyChanged("SenderName");
            }
        }
        private SySenderType _senderType;
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SySenderType SenderType
        {
            get => _senderType;
            set
            {
                // Setting the same value raises no PropertyChanged, while SenderName notifies on
                // every set.
                if (value == this._senderType)
                {
                    return;
                }
                _senderType = value;
                OnPropertyChanged("SenderType");
            }
        }

        public SyDrawSenderVM() : base(null, false)
        {
        }

        public override void Hide()
        {
           foreach (var item in Children)
            {
                item.ItemVisibility = DrawItemVisibility.Hide;
                item.Hide();
            }
            ItemVisibility = DrawItemVisibility.Hide;
        }

        public override void Show()
        {

            foreach (var item in Children)
            {
                item.ItemVisibility = DrawItemVisibility.Show;
                item.Show();
            }
            ItemVisibility = DrawItemVisibility.Show;
        }

        public override void OnDelete()
        {
            // Always deletes the first child until none remain, so each child's OnDelete must
            // remove it from Children or this loop never ends.
            while (Children.Count > 0)
            {
                Children[0].OnDelete();
            }
        }

        /// <summary>
        /// Loads nothing; children are placed in Children directly.
        /// </summary>
        protected override void LoadChildren()
        {

        }

        /// <summary>
        /// Children that are not SyDrawItem are skipped by the null-conditional call.
        /// </summary>
        internal void UpdateLineColorOfAllChildren(Color colorWinforms)
        {
            foreach (var item in Children)
            {
                SyDrawItem tmp = item  as SyDrawItem;
                tmp?.UpdateLineColor(colorWinforms, true); //line color update as well
            }
        }

    }
}
