/*
 * View model for the collaboration-teams editor. Teams mirrors MapCollabTeams.AllTeams, and the
 * view fills SelectedItems as the selection changes. Add, delete and modify do not change Teams
 * directly; they send Create, Delete or ModifyCollabTeamRequest messages through
 * GisMessageService. ShowMap asks for the team's map to be opened and may first add the current
 * asset to the team. When the user declines, or once the map is requested, it raises
 * CloseRequested.
 */
using BradaVan.RIOS.CHW.GpsView;
using BradaVan.RIOS.CHWCommon.Assets;
using BradaVan.Common.Visual;
using BradaVan.Common.Visual.MVVM;
using BradaVan.RIOS.CHWCommon.RSCP;
using System;
using System.Collections.ObjectModel;
using bradavan.rios.gps;
using PELDATRA.MapCollab.Team;
using System.IO;
using ProtoBuf;

namespace PELDATRA.MapCollab
{
	class MapCollabTeamsEditorVM : ViewModelBase
	{

		public GUIAction  AddTeamCommand { get; set; }
		public GUIAction DeleteTeamCommand { get; set; }
		public GUIAction ModifyTeamCommand { get; set; }
		public GUIAction    ShowMapCommand { get; set; }

		public event EventHandler CloseRequested;

		internal MapCollabTeamsEditorVM(IAssetRepository allAssets)
		{
			m_allAssets = allAssets;
			AddTeamCommand   = new GUIAction(      x => AddTeam(), "Add Team"   , "/CHWCommon;component/Resources/group_add.png");
			// Each predicate reads SelectedItems when it is evaluated, not when it is created.
			// Delete needs at least one selected team; Modify and Show Map need exactly one.
			DeleteTeamCommand = new GUIAction(            x => DeleteTeam(), x => SelectedItems.Count > 0, "Delete Team", "/CHWCommon;component/Resources/erase.png");
			ModifyTeamCommand = new GUIAction(            x => ModifyTeam(), x => SelectedItems.Count == 1, "Modify Team", "/CHWCommon;component/Resources/properties16.png");
            ShowMapCommand    = new GUIAction(            x => ShowMap()   , x => SelectedItems.Count == 1, "Show Map"  , "/CHWCommon;component/Resources/map.png");
			SelectedItems = new ObservableCollection<CollabTeam>();
		}
		private readonly IAssetRepository m_allAssets;

		public ReadOnlyObservableCollection<CollabTeam> Teams
		{
			get
			{
				return MapCollabTeams.AllTeams;
			}
		}
		public ObservableCollection<CollabTeam> SelectedItems { get; private set; }


		// ------------------------      AddTeam
		//
		private void AddTeam()
		{
			CollabTeam team = new CollabTeam
			{
				name = "new team",
			};
			// A new team starts with the current asset as its only member.
			team.members.Add(new CollabTeamMember { asset_id = m_allAssets.MyAssetID.CPPID });
            var view = new MapCollabTeamView();
			var vm = new MapCollabTeamVM(team, m_allAssets);
			view.DataContext = vm;
			// ShowDialog returns a nullable bool, so both false and null skip the request.
			var r=view.ShowDialog();
            if (r == true)
            {
                // send message to server via GisMessageService
                var msg = new MapMessage
                {
                    op_type = MapOperationType.CreateCollabTeamRequest,
                    collab_team = team
                };
                GisMessageService.SendMapMessage(msg);
            }
		}

		// ------------------------      DeleteTeam
		//
		private void DeleteTeam()
		{
			// Sends one delete request per selected team. The local list changes only through
			// whatever updates AllTeams.
			foreach (CollabTeam t in SelectedItems)
			{
                // send message to server via GisMessageService
                var msg = new MapMessage
                {
                    op_type = MapOperationType.DeleteCollabTeamRequest,
                    collab_team = t
                };
                GisMessageService.SendMapMessage(msg);
			}
		}



		// ------------------------      ModifyTeam
		//
		private void ModifyTeam()
		{
			if (SelectedItems.Count != 1) return;      
            // 500 is only the stream's starting capacity; the stream grows if the serialized team
            // is larger.
            var memStream = new MemoryStream(500);
			// Serializing to the stream and reading it back gives an independent copy. Edits made
			// in the dialog therefore leave the listed team untouched, and a cancelled dialog
			// sends nothing.
			Serializer.Serialize(memStream, SelectedItems[0]);
            memStream.Position = 0;                                     // move back to beginning of stream before reading data
            var t = Serializer.Deserialize<CollabTeam>(memStream);      // t is a copy but with everything needed
			var vm = new MapCollabTeamVM(t, m_allAssets);
            var view = new MapCollabTeamView { DataContext = vm };
            var r=view.ShowDialog();
            if (r == true)
            {
                // send message to server via GisMessageService
                var msg = new MapMessage
                {
                    op_type = MapOperationType.ModifyCollabTeamRequest,
                    collab_team = t
                };
                GisMessageService.SendMapMessage(msg);
            }
		}


		// ------------------------      ShowMap
		//
		private void ShowMap()
		{
			if (SelectedItems.Count != 1) return;                  // bail out immediately should never happen
            var map_guid = Guid.NewGuid();
			var team   = SelectedItems[0];                  // currently selected team
			var result = SyMessageResult.DoMapCollaboration;                   // assume user has authority to view/edit team member - options are [ open | do not open | cancel ]

			
			// Membership is matched on the current asset's CPPID.
			if (!team.members.Exists(ctm => ctm.asset_id == m_allAssets.MyAssetID.CPPID))          // am I a member of the team
			{
				string msg = string.Format("You can view/edit the map only if you are a member of the collab team. Do you want to be a member of '{0}'?", team.name) + "\n\n" +
					         "Yes - Automatically add to the collab team & open the map" + "\n" +
							 "No - Exit Map Collab" + "\n" +
							 "Cancel - Back to 'Map Collabaration Teams' View";

				// The returned value is the index of the pressed button: 0 is Yes, 1 is No, and
				// anything else is treated as Cancel.
				var answer = SyMessageBoxNew.Show(msg,"Not a member of the Collab Team","question-circle",2,new string[] { "Yes", "No", "Cancel" });
				if ( answer == 0 )    // open map confirmed
				{
					// Unlike ModifyTeam, this adds the member to the listed team object itself
					// before sending the modify request. The code then goes on to open the map.
					team.members.Add(new CollabTeamMember { asset_id = m_allAssets.MyAssetID.CPPID });
		            var msg2 = new MapMessage { op_type = MapOperationType.ModifyCollabTeamRequest, collab_team = team,  };
		            GisMessageService.SendMapMessage(msg2);
				}
				else if ( answer == 1 )    // No - exit without opening the map
				{
					if (CloseRequested != null)
						CloseRequested(this, EventArgs.Empty);
					return;
				}
				else                       // Cancel - stay in this view
					return;
			}


			// This point is reached either by a member, or by a non-member who answered Yes. It
			// sends the open command for the team's id with a fresh Guid.
			if(result ==  SyMessageResult.DoMapCollaboration)      // tell Admin to open the map
			   RscpClient.Send_MediaSessionCommand(map_guid, 8u, team.team_id.id);

			if (result == SyMessageResult.DoMapCollaboration || result == SyMessageResult.MapCollabValues)
			{
				if (CloseRequested != null)
					CloseRequested(this, EventArgs.Empty);
			}
		}
	}

}
