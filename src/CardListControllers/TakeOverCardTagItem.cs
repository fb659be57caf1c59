/*
 * Exposes the header text label of a take-over list tag row.
 */
using UnityEngine;

public class TakeOverCardTagItem : MonoBehaviour
{
    [SerializeField] SpriteText takeOverCardsOfWorld;

    public SpriteText TakeOverCardsOfWorld { get { return takeOverCardsOfWorld; } }

}
