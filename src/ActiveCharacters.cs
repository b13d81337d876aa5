/*
 * Keeps the character configurations for the lower and upper player slots in static state. Reading
 * a slot that is still null runs DefaultSetup, which refills both slots, not only the empty one.
 */
using UnityEngine;

public class ActiveCharacters {
    static CharacterConfiguration lowerCharacter, upperCharacter;
    public static CharacterConfiguration LowerCharacter{ 
        get{
            if (lowerCharacter == null)
            {
                // This replaces both slots, so an upper character assigned earlier is also
                // overwritten when the lower slot is still null.
                DefaultSetup();
                Debug.LogWarning("No lower character data, running DefaultSetup() !");
            }
            return lowerCharacter; 
        }
        set{ lowerCharacter = value; }
    }
    public static CharacterConfiguration UpperCharacter{ 
        get{
            if (upperCharacter == null){
                DefaultSetup();
                Debug.LogWarning("No upper character data, running DefaultSetup() !");
            }
            return upperCharacter; 
        }
        set{ upperCharacter = value; }
    }
    
    /// <summary>
    /// Lower defaults to Ladybomb and upper to Bomberjack; every other configuration field keeps
    /// its default value.
    /// </summary>
    public static void DefaultSetup(){
        lowerCharacter = new CharacterConfiguration ();
        lowerCharacter.kind = CharacterKind.Ladybomb;

        upperCharacter = new CharacterConfiguration ();
        upperCharacter.kind = CharacterKind.Bomberjack;
    }

    /// <summary>
    /// Going through the LowerCharacter getter means this read can trigger DefaultSetup.
    /// </summary>
    public static bool IsLowerBomberjack{
        get{ return LowerCharacter.IsBomberjack; }
    }

    public static bool IsUpperBomberjack{
        get{ return UpperCharacter.IsBomberjack; }
    }
}
