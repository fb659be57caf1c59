/*
 * Marks items that expose a read-only integer entity identifier.
 */
namespace FennoRo.RPC
{
    public interface IEntityItem
    {
        int EntityId { get; }
    }
}
