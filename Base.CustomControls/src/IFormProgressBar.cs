/*
 * Contract for a progress form: status updates plus a topmost-window toggle.
 */
namespace Base.CustomControls
{
    public interface IFormProgressBar
    {       
        void SetStatusInfo(Status statusInfo);
        void SetWindowPos(bool bTopMost);
    }
}
