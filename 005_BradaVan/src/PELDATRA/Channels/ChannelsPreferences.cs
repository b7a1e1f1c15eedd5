/*
 * Loads the channels feature preferences from a file at construction, or builds defaults when the
 * read fails, and saves them back lazily. A change only sets a dirty flag. A dispatcher timer
 * checks that flag every two seconds at idle priority and writes the file when it is set, so a
 * burst of changes produces one write. Window locations take part through RegisterWindowLocation,
 * whose PropertyChanged events set the flag.
 */
using System;
using System.Runtime.CompilerServices;
using BradaVan.RIOS.CHWCommon.FileIo;
using System.Windows.Threading;

namespace PELDATRA.Channels
{
    public class ChannelsPreferences :
        IDisposable
    {
        private const string FILE_NAME = "ChannelsFeaturePreferences.dat";
        private const string DESCRIPTION = "-Channels Feature Preferences";

        private readonly RiosClientPbConfigFile m_file;
        private bool m_isDirty;
        private readonly DispatcherTimer m_timer;

        public ChannelsPreferences()
        {
            m_file = new RiosClientPbConfigFile();
            bradavan.rios.config.ChannelsFeaturePreferences pref;

            if (m_file.Read(FILE_NAME, out pref))
            {
                Preferences = pref;
            }
            else
            {
                // Defaults hold an editor-preferences entry with an empty WindowLocation, and
                // ChannelsEditorVM treats its zero size as unset.
                Preferences = new bradavan.rios.config.ChannelsFeaturePreferences
                              {
                                  channels_editor_preferences = new bradavan.rios.
                                                                    config.
                                                                    ChannelsEditorPreferences
                                                                    {
                                                                        location =
                                                                            new bradavan.rios.
                                                                            config.
                                                                            WindowLocation
                                                                            ()
                                                                    }
                              };
            }

            // This DispatcherTimer overload starts the timer at once. Its ticks run on the
            // dispatcher of the constructing thread, so timed saves happen on that thread.
            m_timer = new DispatcherTimer(
                new TimeSpan(0, 0, 2),
                DispatcherPriority.ApplicationIdle,
                (s, e) =>
                {
                    // A tick with no pending change does no file I/O.
                    if (m_isDirty)
                    {
                        Save();
                        m_isDirty = false;
                    }
                },
                Dispatcher.CurrentDispatcher);
        }

        public void MarkDirty()
        {
            m_isDirty = true;
        }

        public void Save()
        {
            // Writes at once whether or not anything changed, independently of the timer.
            m_file.Write(
                FILE_NAME,
                DESCRIPTION,
                Preferences);
        }

        public void RegisterWindowLocation(bradavan.rios.config.WindowLocation loc)
        {
            // Repeated calls for the same object add extra handlers, each of which only sets the
            // same flag.
            loc.PropertyChanged += MarkDirty;
        }

        public bradavan.rios.config.ChannelsFeaturePreferences Preferences { get; private set; }

        private void MarkDirty(
            object sender,
            System.ComponentModel.PropertyChangedEventArgs e)
        {
            m_isDirty = true;
        }

        #region IDisposable Members

        public void Dispose()
        {
            // Stops the timed saves. Save can still be called directly.
            m_timer.Stop();
        }

        #endregion
    }
}
