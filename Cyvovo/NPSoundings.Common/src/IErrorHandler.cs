namespace Cyvovo.Beldalio.NPSoundings.Common
{
    /// <summary>
    /// Receives the errors of the data layer: Show takes an error number of the handler's table
    /// (B0000 and up for the database link), ShowMessage a ready message.
    /// </summary>
    public interface IErrorHandler
    {
        void Show(string errno);
        void ShowMessage(string error);
    }
}
