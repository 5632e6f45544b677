// Stand-in for the Endless2DTerrain asset: a flat terrain generated ahead of a lead object, with the asset-side hook
// that raises TerrainManager's sign flags as the generated terrain passes each sign's distance.
using UnityEngine;

namespace Endless2DTerrain
{
	public class TerrainManager
	{
		public static int changeMaterial;
		public static bool genereazaSemn, genereazaSemnRecord;
	}

	public class PrefabManager
	{
		// The point on the flat terrain at x.
		public Vector3 FindLocationAlongTerrain(float x) { return new Vector3(x, 0, 0); }
	}

	public class TerrainDisplayer : MonoBehaviour
	{
		public Transform leadObject;
		public float generateAhead = 100;
		public PrefabManager PrefabManager = new PrefabManager();
		float generated;
		bool recordRaised;

		void Update()
		{
			if (leadObject.position.x + generateAhead > generated) generated = leadObject.position.x + generateAhead;
			// Never past the end of the distance array.
			if (LevelManager.currentSemn < LevelManager.arrayDistanta.Length && generated >= LevelManager.arrayDistanta[LevelManager.currentSemn])
				TerrainManager.genereazaSemn = true;
			if (!recordRaised && GeneralScript.bestRecordDistance > 0 && generated >= GeneralScript.bestRecordDistance)
			{
				recordRaised = true;
				TerrainManager.genereazaSemnRecord = true;
			}
		}
	}
}
