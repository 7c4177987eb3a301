/*
 * Contract for a splash screen that displays a status text string.
 */
namespace Base.CustomControls
{
    public interface IFormSplashScreen
    {        
        void SetStatusInfo(string NewStatusInfo);
    }
}
