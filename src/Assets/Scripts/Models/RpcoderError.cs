/*
 * Sets the callback shape for errors, passing error type, message and target scene.
 */
namespace FennoRo.RPC
{
    public delegate void RpcoderErrorHandler(string errorType, string message, string targetScene);
}
