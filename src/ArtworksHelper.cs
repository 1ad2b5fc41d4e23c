/*
 * Loads world artwork sprites from Resources by world number, with a second variant that adds a
 * bad-guy suffix to the same path.
 */
using UnityEngine;
using System.Text;

public class ArtworksHelper
{
	const string ArtworksPath = "WorldsArtworksSprites/";
	const string ArtworkPrefix = "artwork_world_";
	const string BadGuyArtworkSuffix = "_badguy";

	public static Sprite GetArtwork(int world)
	{
		// World 3 loads "WorldsArtworksSprites/artwork_world_3"; if no sprite exists at that path,
		// Resources.Load returns null.
		return Resources.Load<Sprite>(ArtworksPath + ArtworkPrefix + world);
	}

	private static StringBuilder GetWorldArtworkPath(int world)
	{
		StringBuilder builder = new StringBuilder();
		builder.Append(ArtworksPath);
		builder.Append(ArtworkPrefix);
		builder.Append(world.ToString());

		return builder;
	}

	public static Sprite GetBadGuyArtwork(int world)
	{
		var worldPath = GetWorldArtworkPath(world);
		worldPath.Append(BadGuyArtworkSuffix);

		return Resources.Load<Sprite>(worldPath.ToString());
	}
}
