/// <summary>
/// Contract for objects that react when a player interacts with them.
/// </summary>
public interface IInteractable {
    void OnInteract(PlayerController player);
}
