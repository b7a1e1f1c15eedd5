/*
 * Keeps a process-wide list of map-collaboration teams in step with the nets reported by AllNets.
 * Init subscribes to the add, remove and change events and creates the backing collection, which
 * callers reach only through the read-only AllTeams wrapper. A net of the MapCollab type becomes a
 * CollabTeam whose id is the net id and whose members hold each net member's CPPID. Later changes
 * to that net rebuild the team's members and name, and removing the net drops the team. Init must
 * run before any lookup, since AllTeams stays null until then.
 */
using System.Collections.ObjectModel;
using System.Linq;
using BradaVan.Common.Visual.MVVM;
using BradaVan.RIOS.CHWCommon.Nets;
using bradavan.rios.gps;

namespace PELDATRA.MapCollab
{
    static class MapCollabTeams
    {
        /// <summary>
        /// The handlers change this list, and AllTeams wraps this same instance rather than a copy
        /// of it.
        /// </summary>
        static ObservableCollection<CollabTeam> m_allTeams;

        public static SyReadOnlyObservableCollection<CollabTeam> AllTeams;

        public static void Init()
        {
            AllNets.NetAdded += AllNets_NetAdded;
            AllNets.NetRemoved += AllNets_NetRemoved;
            AllNets.NetChanged += AllNets_NetChanged;

            m_allTeams = new ObservableCollection<CollabTeam>();
            AllTeams = new SyReadOnlyObservableCollection<CollabTeam>(m_allTeams);
        }

        /// <summary>
        /// Matches on e.NetId and rebuilds the members from scratch, so members removed from the
        /// net disappear. A change to a net with no matching team does nothing, because teams are
        /// created only in AllNets_NetAdded.
        /// </summary>
        static void AllNets_NetChanged(object sender, NetsEventArgs e)
        {
            if (e.Net.net_type == bradavan.rios.sw.NetType.MapCollab) //Cooperative Net Type
            {
                foreach (var team in m_allTeams)
                {
                    if (team.team_id.id == e.NetId)
                    {
                        team.members.Clear();
                        foreach (var member in e.Net.net_members)
                        {
                            team.members.Add(new CollabTeamMember
                            {
                                asset_id = member.CPPID
                            });
                        }

                        team.name = e.Net.name;

                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Unlike the other handlers, this one does not check the net type; the id of a net that is
        /// not a collab net simply finds no team.
        /// </summary>
        static void AllNets_NetRemoved(object sender, NetsEventArgs e)
        {
            foreach (var team in m_allTeams)
            {
                if (team.team_id.id == e.NetId)
                {
                    m_allTeams.Remove(team);
                    // Returning right after Remove stops the foreach, which would throw if it went
                    // on over the modified collection; it also means only the first matching team
                    // is removed.
                    return;
                }
            }
        }

        static void AllNets_NetAdded(object sender, NetsEventArgs e)
        {
            if (e.Net.net_type == bradavan.rios.sw.NetType.MapCollab) //Cooperative Net Type
            {
                var newTeam = new CollabTeam
                {
                    name = e.Net.name,
                    team_id = new CollabTeamID
                    {
                        id = e.Net.net_id
                    }
                };

                foreach (var member in e.Net.net_members)
                {
                    newTeam.members.Add(new CollabTeamMember
                    {
                        asset_id = member.CPPID
                    });
                }

                m_allTeams.Add(newTeam);
            }
        }

        /// <summary>
        /// Attempts to retrieve a collab team by its net ID.  If there is no collab team found, it returns NULL.
        /// </summary>
        /// <param name="netID">The net ID of the collab team to search for.</param>
        /// <returns>The collab team if it is found, or NULL if no collab team has that ID.</returns>
        public static CollabTeam GetTeamByNetID(uint netID)
        {
            // Scans the list in order, so if two teams share an id, the first one wins.
            return AllTeams.FirstOrDefault(ct => ct.team_id.id == netID);
        }
    }
}
