/*
 * Lets an object be handed a JSON response through one method.
 */
using LitJson.Solleren;

namespace FennoRo.RPC
{
    public interface IResponseRaiser
    {
        void RaiseResponded(JsonData jsonData);
    }
}
