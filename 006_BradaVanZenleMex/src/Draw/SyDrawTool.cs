using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace BradaVan.ZenleMex.Draw
{
    public delegate void SyDrawItemEventHandler(SyDrawEventArgs e);

    /// <summary>
    /// The draw bar: pick a shape, then click on the map to start it, move, and click again to end
    /// it (a polygon ends on a double click or a click on its start). Finished, edited and deleted
    /// items are announced through SyDrawItemEvent; items of other senders arrive through
    /// LiveAddorUpdateDrawItem / LiveDeleteItem. Items are listed per sender in the side panel.
    /// </summary>
    public class SyDrawTool : UserControl
    {
        public event SyDrawItemEventHandler SyDrawItemEvent;

        private readonly ToolStrip _bar = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden, Dock = DockStyle.Fill };
        private readonly ToolStripButton _colorButton = new ToolStripButton("Colour");
        private SyMapControl _map;
        private DrawItemType? _tool;
        private SyDrawItem _drawing;
        private Color _color = Color.Red;
        private uint _senderID;
        private string _senderName = "";
        private System.Windows.Forms.Integration.ElementHost _listHost;
        private SyDrawItemsListView _listView;

        public ObservableCollection<SyDrawSenderVM> Senders { get; } = new ObservableCollection<SyDrawSenderVM>();
        public object AllSelectedItems { get; set; }
        public object SelectedItem { get; set; }
        public SyDrawItem SelectedDrawItem { get; set; }

        public SyDrawTool()
        {
            foreach (DrawItemType t in new[] { DrawItemType.Pushpin, DrawItemType.Line, DrawItemType.Scribble, DrawItemType.Rectangle, DrawItemType.Polygon, DrawItemType.Circle })
            {
                var b = new ToolStripButton(t.ToString()) { Tag = t, CheckOnClick = true };
                b.Click += Tool_Click;
                _bar.Items.Add(b);
            }
            _colorButton.BackColor = _color;
            _colorButton.Click += (s, e) =>
            {
                using (var dlg = new ColorDialog { Color = _color })
                    if (dlg.ShowDialog(this) == DialogResult.OK)
                        _colorButton.BackColor = _color = dlg.Color;
            };
            _bar.Items.Add(_colorButton);
            var list = new ToolStripButton("Items");
            list.Click += (s, e) =>
            {
                if (_listHost == null)
                {
                    _listView = new SyDrawItemsListView(this);
                    _listView.SwitchAttachedBehavior(_tool.GetValueOrDefault());
                    // The Delete key on the tree deletes the selected item, or all items of the selected sender.
                    _listView.TreeViewDrawItems.KeyDown += (ks, ke) =>
                    {
                        if (ke.Key == System.Windows.Input.Key.Delete)
                            (SelectedItem as BradaVan.Common.Visual.MVVM.TreeViewItemViewModel)?.OnDelete();
                    };
                    _listHost = new System.Windows.Forms.Integration.ElementHost { Dock = DockStyle.Fill, Child = _listView };
                }
                _map.ToggleDrawItemsControl(_listHost);
            };
            _bar.Items.Add(list);
            Controls.Add(_bar);
        }

        public void Init(SyMapControl map)
        {
            _map = map;
            _map.SyMapMouseDown += Map_MouseDown;
            _map.SyMapMouseMove += Map_MouseMove;
            _map.SyMapDoubleClick += Map_DoubleClick;
        }

        public void DeInit()
        {
            if (_map == null) return;
            _map.SyMapMouseDown -= Map_MouseDown;
            _map.SyMapMouseMove -= Map_MouseMove;
            _map.SyMapDoubleClick -= Map_DoubleClick;
            _map = null;
        }

        public void SetSender(uint senderID, string senderName)
        {
            _senderID = senderID;
            _senderName = senderName;
        }

        private void Tool_Click(object sender, EventArgs e)
        {
            var button = (ToolStripButton)sender;
            foreach (ToolStripItem b in _bar.Items)
                if (b != button && b is ToolStripButton tb) tb.Checked = false;
            _tool = button.Checked ? (DrawItemType?)button.Tag : null;
            _listView?.SwitchAttachedBehavior(_tool.GetValueOrDefault());
        }

        private SyDrawItem Create(DrawItemType type, Color color, SyPolylineEndType endType)
        {
            switch (type)
            {
                case DrawItemType.Pushpin: return new SyDrawPushpin(_map);
                case DrawItemType.Line: return new SyDrawLine(_map, color, endType);
                case DrawItemType.Scribble:
                case DrawItemType.Path:
                case DrawItemType.Polyline: return new SyDrawScribble(_map, color, endType);
                case DrawItemType.Rectangle: return new SyDrawRectangle(_map, color);
                case DrawItemType.Polygon: return new SyDrawPolygon(_map, color);
                case DrawItemType.Circle: return new SyDrawCircle(_map, color);
                default: return null;
            }
        }

        private void Map_MouseDown(object sender, SyMapMouseEventArgs e)
        {
            if (_drawing == null)
            {
                if (_tool == null) return;
                _drawing = Create(_tool.Value, _color, SyPolylineEndType.None);
                _drawing.DrawItemName = _tool.Value.ToString();
                _drawing.StartDraw(e);
                if (_tool == DrawItemType.Pushpin)
                    Finish(e);
            }
            else if (_tool != DrawItemType.Polygon || _drawing.ProgressDraw(e))
            {
                Finish(e);
            }
        }

        private void Map_MouseMove(object sender, SyMapMouseEventArgs e)
        {
            if (_drawing != null && _tool != DrawItemType.Polygon)
                _drawing.MouseMove(e);
        }

        private void Map_DoubleClick(object sender, SyMapMouseEventArgs e)
        {
            if (_drawing != null)
                Finish(e);
        }

        private void Finish(SyMapMouseEventArgs e)
        {
            SyDrawItem item = _drawing;
            _drawing = null;
            item.EndDraw(e);
            SyMapObjOptions o = item.SyMapObjOptions;
            o.SenderID = _senderID;
            o.SenderName = _senderName;
            o.SenderType = SySenderType.Local;
            o.Name = item.DrawItemName;
            Add(item);
            Raise(SyMapOperation.Add, o);
        }

        private void Add(SyDrawItem item)
        {
            SyMapObjOptions o = item.SyMapObjOptions;
            SyDrawSenderVM group = Senders.FirstOrDefault(s => s.SenderID == o.SenderID);
            if (group == null)
            {
                group = new SyDrawSenderVM { SenderID = o.SenderID, SenderName = o.SenderName, SenderType = o.SenderType };
                Senders.Add(group);
            }
            group.Children.Add(item);
            item.Updated += (s, e) => Raise(SyMapOperation.Update, item.SyMapObjOptions);
            item.DeleteMe += (s, e) =>
            {
                Remove(item);
                Raise(SyMapOperation.Remove, item.SyMapObjOptions);
            };
        }

        private void Remove(SyDrawItem item)
        {
            item.Delete();
            foreach (SyDrawSenderVM group in Senders.ToList())
                if (group.Children.Remove(item) && group.Children.Count == 0)
                    Senders.Remove(group);
        }

        private IEnumerable<SyDrawItem> Items
        {
            get { return Senders.SelectMany(s => s.Children).OfType<SyDrawItem>(); }
        }

        private void Raise(SyMapOperation op, SyMapObjOptions o)
        {
            SyDrawItemEvent?.Invoke(new SyDrawEventArgs { SyMapOperation = op, SyMapObjOptions = o });
        }

        /// <summary>Draws or redraws an item another sender shared.</summary>
        public void LiveAddorUpdateDrawItem(SyMapObjOptions o)
        {
            SyDrawItem item = Items.FirstOrDefault(i => i.SyMapObjOptions.ID == o.ID);
            if (item == null)
            {
                item = Create(o.DrawItemType, Color.Red, SyPolylineEndType.None);
                if (item == null) return;
                item.LiveAddorUpdate(o);
                Add(item);
            }
            else
            {
                item.LiveAddorUpdate(o);
            }
        }

        public void LiveDeleteItem(Guid id)
        {
            SyDrawItem item = Items.FirstOrDefault(i => i.SyMapObjOptions.ID == id);
            if (item != null)
                Remove(item);
        }
    }
}
