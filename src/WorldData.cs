/*
 * Describes one world by id, name and a color parsed from a hex string.
 */
using UnityEngine;

public class WorldData
{
    public int worldId;
    public string worldName;
    public Color32 worldColor;

    public WorldData(int worldId, string worldName, string worldColor)
    {
        this.worldId = worldId;
        this.worldName = worldName;
        this.worldColor = StringToColor(worldColor);
    }

    private Color32 StringToColor(string color)
    {
        // Reads three hex digit pairs from the start of the string, so FF8000 gives 255, 128, 0.
        // No prefix such as # is accepted, any later characters are ignored, and alpha is always
        // 255.
        byte r = byte.Parse(color.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
        byte g = byte.Parse(color.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
        byte b = byte.Parse(color.Substring(4, 2), System.Globalization.NumberStyles.HexNumber);

        return new Color32(r, g, b, 255);
    }
}
