/*
 * Keeps a pool of MapPoint map controls so callers can borrow an already created map instead of
 * building one each time. One static instance, made by the static constructor, holds the pooled
 * maps and a hidden parent control that hosts them, and each static method forwards to it.
 * Initialize fills the pool, GetMap takes a map out or creates one, ReturnMap resets a map and
 * puts it back, and Deinitialize closes every pooled map.
 */
extern alias MapPointStub;
using System.Windows.Forms;
using System.Collections.Generic;
using MapPointStub::MapPoint;

namespace BradaVan.ZenleMex
{
    /// <summary>
    /// Pairs a MapPoint shape with the locations given as its vertices.
    /// </summary>
    internal class MapPointShapeObj
    {
        internal Shape ShapeObj;
        internal Location[] Vertices;

        internal MapPointShapeObj(Shape s, Location[] vertices)
        {
            ShapeObj = s;
            Vertices = vertices;
        }
    }

    //*******************************************
    // Optimizes MapPoint control initialization
    //*******************************************

    ///	<summary>	
    ///	Initializes MapPoint controls for embedding on WinForms.
    ///	</summary>

    public class MapPointMapping
    {
        #region static member constants

        private const string ls_mapping = "Mapping";

        #endregion

        #region static members

        private static MapPointMapping m_instance;

        #endregion

        #region members

        private List<PooledMap> _maps;
        private System.Windows.Forms.Control _control;

        #endregion

        #region constructors

        ///	<summary>
        ///	Class constructor.
        ///	</summary>

        static MapPointMapping()
        {
            m_instance = new MapPointMapping();
        }

        public MapPointMapping()
        {
            _maps = new List<PooledMap>();
            _control = new System.Windows.Forms.Control();
            // CreateControl makes the hidden parent's window handle exist before any map control
            // is added under it.
            _control.CreateControl();
        }
        #endregion


        //=============================
        // static functions - mapping
        //=============================
        #region functions

        public static void Initialize( int numberOfMaps )
        {
            m_instance.DoInitialize( numberOfMaps );
        }

        private void DoInitialize( int numberOfMaps )
        {
            for( int i = 0; i < numberOfMaps; ++i )
            {
                _maps.Add( CreateNewMap() );
            }
        }

        public static void Deinitialize()
        {
            if( m_instance != null )
                m_instance.DoDeinitialize();
        }

        private void DoDeinitialize()
        {
            if( _maps == null )
                return;

            foreach( PooledMap map in _maps )
            {
                // Marks the active map as having no unsaved changes before closing it; a map with
                // no active map is closed without this step.
                if( map.MapPointControl.ActiveMap != null )
                    map.MapPointControl.ActiveMap.Saved = true;

                map.Close();
            }

            _control.Controls.Clear();
            _maps.Clear();
        }

        public static PooledMap GetMap()
        {
            return m_instance.DoGetMap();
        }

        private PooledMap DoGetMap()
        {
            PooledMap map;
            // Maps are taken from the front of the list. IsNew is false for a pooled map and true
            // for one created because the pool was empty; a created map joins the pool only when
            // it is returned.
            if( _maps.Count > 0 )
            {
                map = _maps[ 0 ];
                _maps.Remove( map );
                map.IsNew = false;
            }
            else
            {
                map = CreateNewMap();
                map.IsNew = true;
            }

            // Every map handed out starts at the same altitude, whether pooled or new.
            map.MapPointControl.ActiveMap.Altitude = 5592;
            return map;
        }

        public static void ReturnMap( PooledMap map )
        {
            m_instance.DoReturnMap( map );
        }

        private void DoReturnMap( PooledMap map )
        {
            if( map == null )
                return;

            // Clears the map and marks it saved so the next borrower gets it reset, then hosts its
            // control under the hidden parent again.
            map.Clear();
            map.MapPointControl.ActiveMap.Saved = true;
            _maps.Add( map );
            _control.Controls.Add( map.MapPointControl );
        }

        private PooledMap CreateNewMap()
        {
            PooledMap map = new PooledMap();
            _control.Controls.Add( map.MapPointControl );
            // Each new map opens on the North America region and is marked saved at once.
            map.MapPointControl.NewMap( GeoMapRegion.geoMapNorthAmerica );
            map.MapPointControl.ActiveMap.Saved = true;
            return map;
        }
        #endregion
    }
}
