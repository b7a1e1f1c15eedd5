/*
 * Code-behind for a user list view that passes list events on to the model bound as DataContext.
 * Double-clicks open the selected user for editing, and selection changes copy the clicked row
 * into the model's SelectedUser. Column-header clicks either change the user sort order or toggle
 * the global flag across users. Most handlers act only when the DataContext is a RIOSUsersModel.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using BradaVan.Common.Visual.MVVM;
using BradaVan.Global.Tools;
using System.Windows.Input;
using System.Linq;
using bradavan.rios.udb;

namespace PELDATRA.Admin
{
    public partial class RIOSUserListControl : UserControl
    {
        public RIOSUserListControl()
        {
            this.InitializeComponent();
        }
        /// <summary>
        /// Show the User Toolbar, set inactive
        /// if show is false
        /// </summary>
        public void ShowUserToolbar(bool enabled)
        {
            // A zero-height row hides the toolbar, and the context menu is hidden as well so its
            // actions cannot be reached while the toolbar is off.
            UserToolbarRow.Height = new GridLength(enabled ? 30 : 0 );
            lvUsers.ContextMenu.Visibility = enabled ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
        }

        private void ListView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                ListView lv = (ListView)sender;
                // Checks the list's own DataContext, whereas the site branch below checks the
                // control's.
                if (lv.DataContext is RIOSUsersModel)
                {
                    RIOSUsersModel rlm = (RIOSUsersModel)lv.DataContext;
                    if (rlm != null && rlm.SelectedUser != null)
                    {
                        // Opening the editor is left to the model's command, and nothing happens
                        // when no user is selected.
                        rlm.EditUserCommand.Execute(null);
                    }
                }
                else if (this.DataContext is SiteConfigEntry)
                {
                    SiteConfigEntry sce = (SiteConfigEntry)this.DataContext;
                    Console.WriteLine("A Site was found, with " + sce.SelectedGroupUsers.Count + " users");
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        private void ListView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (lvUsers.DataContext is RIOSUsersModel)
            {
                RIOSUsersModel rlm = (RIOSUsersModel)lvUsers.DataContext;
                if (rlm == null) return;
                if (lvUsers.SelectedIndex != -1)
                {
                    // The selected index is used directly as an index into SelectedGroupUsers, so
                    // the list's item order must match that collection.
                    rlm.SelectedUser = rlm.SelectedGroupUsers[lvUsers.SelectedIndex];
                    return;
                }
                // An index of -1 means nothing is selected, so the model's selection is cleared.
                rlm.SelectedUser = null;
            }
        }

        private void GridViewColumnHeader_Click(object sender, RoutedEventArgs e) // USER
        {
            try
            {
                // Each header's Tag holds a number that is parsed and cast to a sort mode.
                // SortMode is set on the RIOSUser type rather than on this list, and a missing or
                // non-numeric Tag ends up in the catch.
                RIOSUser.SortMode = (RIOSUser.UserSortMode)UInt32.Parse(((GridViewColumnHeader)e.Source).Tag.ToString());

                lvUsers.Items.IsLiveSorting = true;

                if (lvUsers.DataContext is RIOSUsersModel)
                {
                    ((RIOSUsersModel)lvUsers.DataContext).UserListChanged();
                }
            }
            catch (Exception ex)
            {
                Log.WriteDebug("UserList", ex.ToString());
            }
        }

        private void GridViewColumnHeader_Click_1(object sender, RoutedEventArgs e) // GBL
        {
            RIOSUsersModel rum = (RIOSUsersModel)this.DataContext;

            if (rum.Users.Count == 0) return;

            // The first user's current flag sets the direction: if that user is global, every
            // non-system user becomes non-global, and otherwise every one becomes global.
            bool setToGbl = !rum.Users[0].IsGlobal;
            try
            {
                // Iterates a snapshot taken by ToList, so changes to Users during the loop cannot
                // break the enumeration.
                foreach (RIOSUser ru in rum.Users.ToList())
                {
                    if (!ru.IsSystemUser)
                        ru.IsGlobal = setToGbl;
                }
            }
            catch (Exception ex)
            {
                Log.WriteException("UserList", ex);
            }
        }


    }

}
