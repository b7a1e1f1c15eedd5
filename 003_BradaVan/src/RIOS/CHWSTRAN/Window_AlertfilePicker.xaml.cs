/*
 * Lets the user browse the alert sound files held at a site and pick WAV files from them. The
 * constructor attaches to the main window's AlertListReceived event and then sends a request for
 * the alert list. The first reply turns the flat list of file paths into a folder tree, and each
 * tree node keeps the files directly inside it in its Tag. Selecting a node fills FileItems with
 * that node's WAV files. Double-clicking a list row raises FileSelected with the full names of all
 * selected rows.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using BradaVan.RIOS.CHWCommon;
using BradaVan.RIOS.CHWCommon.STP;
using BradaVan.RIOS.CHWCommon.STP.CompoundTypes;

namespace BradaVan.RIOS.CHWSTRAN
{
    /// <summary>
    /// Interaction logic for Window_AlertfilePicker.xaml
    /// </summary>
    public partial class Window_AlertfilePicker : System.Windows.Window
    {
        public Window_AlertfilePicker(Window_ScheduledTransmissions stMain)
        {
            InitializeComponent();

            Topmost = true; 
            FileItems = new ObservableCollection<AlertFileItem>();
            DataContext = this;

            STMain = stMain;
            // The handler is attached before the request below is sent, and it is detached again
            // in Window_Closing.
            stMain.AlertListReceived += Window_ST_AlertListReceived;

            STPPDU pdu = new STPPDU(STPPDUCODE.TIPAGE);
            MsgService.SendModuleMessage(pdu.Encode(IE.IE_TI_SET_ALERTLIST), STMain.SiteID, RIOSConst.MODULE_STRAN);
        }
        public event EventHandler<FileSelectedEventArgs> FileSelected;

        public Window_ScheduledTransmissions STMain { get; private set; }

        public ObservableCollection<AlertFileItem> FileItems { get; private set; }

        /// <summary>
        /// Set by the first alert list reply. Later replies are ignored, so the tree is built only
        /// once.
        /// </summary>
        bool m_received;

        private void Window_ST_AlertListReceived(object sender, AlertListEventArgs e)
        {
            if (m_received)
                return;

            m_received = true;

            TreeViewItem root = AddTreeItem(tv.Items, "Alert Files");

            // Level 1 with an empty path prefix makes the root collect the files that have a
            // single path part, such as "a.wav".
            int depth = 1;

            PopulateTreeLevel(depth, root, e.Files, "");


            root.ExpandSubtree();
            tv.SetSelectedItem(root);
        }

        private TreeViewItem AddTreeItem(ItemCollection items, string text)
        {
            TreeViewItem headerNode = new TreeViewItem();

            StackPanel stack = new StackPanel();
            stack.Orientation = Orientation.Horizontal;

            Image icon = new Image();
            icon.Height = 16;
            BitmapImage source = new BitmapImage();
            source.BeginInit();
            source.UriSource = new Uri("pack://application:,,,/CHWCommon;component/Resources/folder.png");
            source.EndInit();
            icon.Source = source;

            stack.Children.Add(icon);
            Rectangle rect = new Rectangle();
            rect.Width = 10;

            stack.Children.Add(rect);
            TextBlock nodeText = new TextBlock();
            nodeText.Text = text;

            stack.Children.Add(nodeText);
            headerNode.Header = stack;


            items.Add(headerNode);

            return headerNode;
        }


        /// <summary>
        /// Builds one tree level. Files that sit directly in tvi have exactly level path parts, and
        /// currentPath is tvi's folder prefix ending in a backslash. A file with more parts belongs
        /// to the subfolder named by part level-1, which gets its own node and a recursive pass. A
        /// file with exactly level parts goes into tvi's Tag list. For "Sirens\fire.wav" at level 1
        /// the parts are [Sirens, fire.wav], so a Sirens node is made, and its level 2 pass with
        /// prefix "Sirens\" adds the file to it.
        /// </summary>
        private void PopulateTreeLevel(int level, TreeViewItem tvi, STPFILE[] xfiles, string currentPath)
        {
            List<STPFILE> files = new List<STPFILE>();
            // tv_SelectedItemChanged reads this list later, so every node made here has one, even
            // if it is empty.
            tvi.Tag = files;

            foreach (STPFILE file in xfiles)
            {
                if (file.Name.StartsWith(currentPath))
                {
                    string[] parts = file.Name.Split(new char[] { '\\', '/' }, StringSplitOptions.RemoveEmptyEntries);

                    if (parts.Length > level)
                    {
                        bool found = false;

                        foreach (TreeViewItem ti in tvi.Items)
                        {
                            StackPanel s = (StackPanel)ti.Header;

                            // Index 2 is the TextBlock that AddTreeItem places after the icon and
                            // the spacer, so changing that header layout breaks this lookup.
                            TextBlock t = (TextBlock)s.Children[2];

                            if (t.Text == parts[level - 1])
                            {
                                found = true;
                                break;
                            }
                        }

                        // If the folder node already exists, its recursive pass has already
                        // scanned every file in xfiles, so nothing more is needed for this file.
                        if (!found)
                        {
                            TreeViewItem treeItem = AddTreeItem(tvi.Items, parts[level - 1]);

                            PopulateTreeLevel(level + 1, treeItem, xfiles, currentPath + parts[level - 1] + "\\");
                        }
                    }
                    else if (parts.Length == level)
                    {
                        files.Add(file);
                    }
                }
            }

        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Detaching stops the main window from calling into this closed picker when later
            // alert lists arrive.
            STMain.AlertListReceived -= Window_ST_AlertListReceived;

        }

        private void tv_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            TreeViewItem curItem = tv.SelectedItem as TreeViewItem;

            if (curItem == null)
                return;

            List<STPFILE> files = curItem.Tag as List<STPFILE>;

            FileItems.Clear();

            foreach (STPFILE file in files)
            {
                // Only WAV files are listed, and upper-casing the name makes the extension check
                // case-insensitive.
                if (!file.Name.ToUpper().EndsWith(".WAV"))
                    continue;

                FileItems.Add(new AlertFileItem 
                { 
                    FileName = file.Name, 
                    Name = System.IO.Path.GetFileNameWithoutExtension(file.Name), 
                    IconName = "/CHWCommon;component/Resources/playcircle16.png"
                });
            }
        }

        private void lv_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            DependencyObject dep = (DependencyObject)e.OriginalSource;

            // Walks up from the clicked element to the nearest Control. A click on text inside a
            // row resolves to its ListViewItem, while clicks elsewhere end on some other control
            // and are ignored.
            while ((dep != null) && !(dep is Control))
                dep = System.Windows.Media.VisualTreeHelper.GetParent(dep);

            if (!(dep is ListViewItem))
                return;

            List<string> files = new List<string>();

            // Every selected row is passed, not only the one that was clicked, each with its full
            // path name.
            foreach(AlertFileItem item in lv.SelectedItems)
                files.Add(item.FileName);

            if(FileSelected != null)
                FileSelected(this, new FileSelectedEventArgs(files.ToArray()));
        }

        private void bntDone_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }

    public class AlertFileItem
    {
        public string Name { get; set; }
        public string IconName { get; set; }
        public string FileName { get; set; }
    }


    public class FileSelectedEventArgs : EventArgs
    {
        public readonly string[] SelectedFiles;

        public FileSelectedEventArgs(string[] selectedFiles)
        {
            SelectedFiles = selectedFiles;
        }
    }
}
