using BradaVan.Common.Visual.MVVM;
using bradavan.rios.chat;

namespace BradaVan.RIOS.CHWChat.Model
{
    /// <summary>
    /// A member of a chatroom, shown by its alias when the server has sent one.
    /// </summary>
    public class ChatroomMemberVM : ViewModelBase
    {
        public ChatroomMemberVM(Cmid cmid, string name)
        {
            Cmid = cmid;
            Name = name;
        }

        public Cmid Cmid { get; private set; }

        public string Name { get; private set; }
    }
}
