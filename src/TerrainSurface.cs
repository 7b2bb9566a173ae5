/*
 * Reads the active terrain's splat map at a world position and returns the weight of each texture
 * layer there, or the index of the heaviest layer.
 */
using UnityEngine;

public class TerrainSurface : MonoBehaviour
{

    public static float[] GetTextureMix(Vector3 worldPos){
		Terrain t = Terrain.activeTerrain;
		TerrainData tData = t.terrainData;
		Vector3 tPos = t.transform.position;
		// The position is taken relative to the terrain origin, divided by the terrain size, then
		// scaled to alphamap cells: 50 m into a 100 m terrain with a 512-wide map gives cell 256.
		int mapX = (int)(((worldPos.x - tPos.x) / tData.size.x) * tData.alphamapWidth);
		int mapZ = (int)(((worldPos.z - tPos.z) / tData.size.z) * tData.alphamapHeight);
		float[,,] splatmapData = tData.GetAlphamaps(mapX, mapZ, 1, 1);
		float[] cellMix = new float[splatmapData.GetUpperBound (2) + 1];
		for(int n = 0; n < cellMix.Length; ++n){
			cellMix [n] = splatmapData [0, 0, n];
		}

		return cellMix;
	}

	public static int GetMainTexture(Vector3 worldPos){
		float[] mix = GetTextureMix (worldPos);

		float maxMix = 0;
		int maxIndex = 0;

		for (int n = 0; n < mix.Length; n++) {

			// The strict comparison keeps the lowest index when weights tie, and all-zero weights
			// return 0.
			if(mix[n] > maxMix){
				maxIndex = n;
				maxMix = mix [n];
			}
		}

		return maxIndex;

	}

}
