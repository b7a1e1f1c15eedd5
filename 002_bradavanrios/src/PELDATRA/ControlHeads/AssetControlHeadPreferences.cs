/*
 * Loads control-head feature preferences from a protobuf config file when constructed, and uses a
 * new default object if the read fails. Changes are saved in batches: MarkDirty, or a
 * PropertyChanged event from any WindowLocation passed to RegisterWindowLocation, sets a dirty
 * flag. A timer ticking every two seconds at idle priority then saves and clears that flag. Save
 * writes at once, and Dispose stops the timer.
 */
using System;
using System.ComponentModel;
using System.Windows.Threading;
using bradavan.rios.config;
using BradaVan.RIOS.CHWCommon.FileIo;

namespace PELDATRA.ControlHeads
{
    public class  AssetControlHeadPreferences:IDisposable
	{
        private const String FILE_NAME = "ControlHeadFeaturePreferences.dat";
        private const String DESCRIPTION = "-ControlHeads Feature Preferences";

        private RiosClientPbConfigFile m_file;
        private Boolean m_isDirty;
        /// <summary>
        /// Runs on the dispatcher of the thread that constructs this object, so its ticks never run
        /// on another thread.
        /// </summary>
        private DispatcherTimer m_timer;

        ///<summary>Constructor</summary>
        public AssetControlHeadPreferences()
        {
            m_file = new RiosClientPbConfigFile();
            // If the read fails, defaults are used and nothing is written until the next save.
            if( m_file.Read<ControlHeadFeaturePreferences>(FILE_NAME, out ControlHeadFeaturePreferences prefs))
            {
                Preferences = prefs;
            }
            else
            {
                Preferences = new ControlHeadFeaturePreferences();
            }

            // This DispatcherTimer overload starts the timer at once; ApplicationIdle priority
            // defers each tick until the dispatcher has no higher-priority work.
            m_timer = new DispatcherTimer(new TimeSpan(0, 0, 2), DispatcherPriority.ApplicationIdle, 
                    delegate (object s, EventArgs e)
                    {
                        if( m_isDirty)
                        {
                            Save();
                            // The flag is cleared only after Save returns, so if Save throws, the
                            // flag stays set and the next tick tries again.
                            m_isDirty = false;
                        }
                    }, 
                    Dispatcher.CurrentDispatcher);
        }

        ///<summary>Mark this object to be dirty and will be saved later</summary>
        public void MarkDirty()
        {
            m_isDirty = true;
        }

        /// <summary>
        /// Save immediately
        /// </summary>
        public void Save()
        {
            Console.WriteLine("Saving ControlHeadPreferences ...");
            m_file.Write(FILE_NAME, DESCRIPTION, this.Preferences);
        }

        public void RegisterWindowLocation( WindowLocation loc)
        {
            // Any property change on the registered location marks the preferences dirty, so
            // window moves are saved on the next tick.
            loc.PropertyChanged += new PropertyChangedEventHandler(MarkDirty);
        }

        /// <summary>
        /// Property for persisted control head settings.
        /// </summary>
        public ControlHeadFeaturePreferences Preferences { get; private set; }

        ///<summary>Marks this object dirty when a watched property changes</summary>
        private void MarkDirty(object? sender, PropertyChangedEventArgs e)
        {
            m_isDirty = true;
        }

        ///<summary>Cleans up resources used by this instance</summary>
        public void Dispose()
        { 
            // Stopping the timer does not save, so changes marked since the last tick are written
            // only if Save is called first.
            m_timer.Stop();
        }
    }

}

namespace BradaVan.RIOS.CHW.ClientConfig
{
    class SiteClientEventHandlers
    {
        public SiteClientEventHandlers()
        {
        }
    }
}
