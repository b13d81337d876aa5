/// <summary>
/// Per-player character setup: kind, cosmetic ids and mutation choices, plus a check for the
/// Bomberjack kind.
/// </summary>
public class CharacterConfiguration {
    public CharacterKind kind;
    public int headgearId, clothingId, winningDanceId;
    public ColorMutation colorMutation;
    public EyeMutation eyeMutation;
    public CheekMutation cheekMutation;

    public bool IsBomberjack{
        get{ return kind == CharacterKind.Bomberjack; }
    }
}
