/*
 * Holds one chat conversation for binding: a title, the member list and the chat lines, both as
 * observable collections so a view sees additions and removals.
 */
using System.Collections.ObjectModel;

using BradaVan.Common.Visual.MVVM;

using BradaVan.RIOS.CHWChat.Model;

namespace PELDATRA.ControlHeads.CodanIP
{
    public class CodanChatModel : ViewModelBase
    {
        public ObservableCollection<ChatMessageVM> ChatLines { get; set; }
 
        public string Title { get; set; }
        public ObservableCollection<ChatroomMemberVM> Members = new ObservableCollection<ChatroomMemberVM>();

        public CodanChatModel()
        {
            ChatLines=new ObservableCollection<ChatMessageVM>();
        }
    }
    
}
