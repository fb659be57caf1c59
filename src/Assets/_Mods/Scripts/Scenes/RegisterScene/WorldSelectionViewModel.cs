/// <summary>
/// Mutable bag of the player's registration choices, shared by reference between the registration
/// panels and read when registering.
/// </summary>
public class WorldSelectionViewModel
{
    public string userName = string.Empty;
    public int cardNumber = 0;
    public string cardName = string.Empty;
    public int directionId = 0;
    public string directionName = string.Empty;
    public int worldId = 0;
    public string worldName = string.Empty;
    public string InvitationCode = string.Empty;
    public bool CanInvite = false;

    public WorldSelectionViewModel()
    {
    }
}
