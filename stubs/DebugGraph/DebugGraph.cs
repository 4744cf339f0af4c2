// Stand-in for the DebugGraph asset's DebugGraph class (global namespace, as ShakeSensor calls it unqualified):
// logs values onto on-screen graphs in Unity; draws nothing here.
using UnityEngine;

public static class DebugGraph
{
    // Adds value to the named graph's line of the given colour.
    public static void MultiLog(string graphName, Color color, float value)
    {
    }
}
