/*
 * Tags queues as facility, territory, troop or battle, using fixed integer values.
 */
namespace FennoRo.RPC
{
    public enum QueueType
    {
        Facility = 0,

        Territory = 1,

        Troop = 2,

        Battle = 3,
    }
}
