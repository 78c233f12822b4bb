// The host's prefab table, continued: the animals ("animal_*": AIAnimation_Animal and AI_ANIMAL)
// and the civilians ("reporter_*", "explorer_*": AIAnimation_Civilian and AI_CIVILIAN_MOVING) under
// "Prefab/npc/", on the soldier's body with a CharacterController to walk on (a civilian's bad kill
// pays its negative score and money).
// The level scene's builder calls Prefabs.RegisterAnimals().
using System.Linq;
using UnityEngine;

public static partial class Prefabs
{
    public static void RegisterAnimals()
    {
        foreach (string name in LevelData.MODELLIST.Select(row => (string)row[0]).Distinct())
        {
            if (name.StartsWith("animal_"))
                Resources.Register("Prefab/npc/" + name, () => Model<AIAnimation_Animal, AI_ANIMAL>(name, true));
            else if (name.StartsWith("reporter_") || name.StartsWith("explorer_"))
                Resources.Register("Prefab/npc/" + name, () => Model<AIAnimation_Civilian, AI_CIVILIAN_MOVING>(name, true));
        }
    }

    /// <summary>The CharacterController it walks with, on a flesh root no attack area takes for an NPC.</summary>
    static void Walker(GameObject go)
    {
        go.tag = "Tag_Blood";
        go.AddComponent<CharacterController>();
    }
}
