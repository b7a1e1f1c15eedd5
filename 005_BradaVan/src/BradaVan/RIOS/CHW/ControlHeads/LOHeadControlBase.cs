using BradaVan.RIOS.CHWCommon.ControlHeads;

namespace BradaVan.RIOS.CHW.ControlHeads
{
    /// <summary>
    /// A head whose panel is driven by LOHeadViewModel: the derived panel names only its LOID.
    /// </summary>
    public abstract class LOHeadControlBase : ControlHeadUserControlBase
    {
        public LOHeadViewModel VM { get; private set; }

        protected LOHeadControlBase()
        {
            VM = new LOHeadViewModel();
            DataContext = VM;
        }

        public override void OnInitialize()
        {
            VM.RelatedAsset = ActualWindow.AssetID;
            VM.LOID = LOID;
        }

        public override void OnProcessLOMessage(byte[] messageData)
        {
            VM.ProcessLOMessage(messageData);
        }
    }
}
