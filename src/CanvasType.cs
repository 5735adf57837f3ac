/// <summary>
/// The panels that CanvasManager shows and hides. IngameInstructions comes first, so a field of
/// this type that is never assigned means it.
/// </summary>
public enum CanvasType
{
    IngameInstructions,
    IngameInstructionsFriend,
    IngameInstructionsVacine,
    ChestsMenu,
    QuestCompleted,
    PlayerController
}
