/*
 * Picks one of four random looks for each round (day, night, snowy day, snowy night) by pointing
 * two NGUI reference atlases at atlases loaded from Resources/Atlases, and by showing or hiding
 * the snow, moon and stars objects. Awake must run before SwitchAtlas, since it fills the static
 * atlas array. The chosen look stays in currentScene, which GameController.ReAdjustBranches reads
 * to place the branches.
 */
using UnityEngine;

public class AtlasController : MonoBehaviour {
		public enum Scene {DAY,NIGHT,SNOW_DAY,SNOW_NIGHT}
		/// <summary>
		/// Set only by SwitchAtlas; Awake shows the day atlases but leaves this at its default,
		/// DAY.
		/// </summary>
		public static Scene currentScene;
		/// <summary>
		/// Filled from the UIAtlas components on this object; index 0 takes the main atlas and
		/// index 1 the tiled one, so at least two are needed.
		/// </summary>
		private static UIAtlas[] referenceAtlas;

		private const string DAY_ATLAS_NAME = "DayAtlas";
		private const string NIGHT_ATLAS_NAME = "NightAtlas";
		
		private const string SNOW_DAY_ATLAS_NAME = "SnowDay Atlas";
		private const string SNOW_NIGHT_ATLAS_NAME = "SnowNight Atlas";
	
		private const string TILED_DAY_ATLAS_NAME = "TiledDay Atlas";
		private const string TILED_NIGHT_ATLAS_NAME = "TiledNight Atlas";
		
		private const string TILED_SNOW_DAY_ATLAS_NAME = "TiledSnowDay Atlas";
		private const string TILED_SNOW_NIGHT_ATLAS_NAME = "TiledSnowNight Atlas";
		void Awake(){
			referenceAtlas=GetComponents<UIAtlas>();
			referenceAtlas[0].replacement=Resources.Load("Atlases/"+DAY_ATLAS_NAME,typeof(UIAtlas)) as UIAtlas;
			referenceAtlas[1].replacement=Resources.Load("Atlases/"+TILED_DAY_ATLAS_NAME,typeof(UIAtlas)) as UIAtlas;
		}

		// Update is called once per frame
		void Update () {
	
		}
	
		public static void SwitchAtlas(){
			// The int overload of Random.Range excludes the upper bound, so this yields 0 to 3,
			// one value per enum member, and the default case never runs.
			currentScene=(Scene)Random.Range(0,4);
			switch(currentScene){
			case Scene.DAY:
				NGUITools.SetActiveSelf(SceneRefs.instance.snow,false);
				NGUITools.SetActive(SceneRefs.instance.moon,false);
				NGUITools.SetActive(SceneRefs.instance.stars,false);
				referenceAtlas[0].replacement=Resources.Load("Atlases/"+DAY_ATLAS_NAME,typeof(UIAtlas)) as UIAtlas;
				referenceAtlas[1].replacement=Resources.Load("Atlases/"+TILED_DAY_ATLAS_NAME,typeof(UIAtlas)) as UIAtlas;
				break;
			case Scene.NIGHT:
				NGUITools.SetActiveSelf(SceneRefs.instance.snow,false);
				NGUITools.SetActive(SceneRefs.instance.moon,true);
				NGUITools.SetActive(SceneRefs.instance.stars,true);
				referenceAtlas[0].replacement=Resources.Load("Atlases/"+NIGHT_ATLAS_NAME,typeof(UIAtlas)) as UIAtlas;
				referenceAtlas[1].replacement=Resources.Load("Atlases/"+TILED_NIGHT_ATLAS_NAME,typeof(UIAtlas)) as UIAtlas;
				break;
			case Scene.SNOW_DAY:
				// In both snow looks the snow object is moved back to the origin before it is
				// shown.
				SceneRefs.instance.snow.transform.position=Vector3.zero;
				NGUITools.SetActiveSelf(SceneRefs.instance.snow,true);
				NGUITools.SetActive(SceneRefs.instance.moon,false);
				NGUITools.SetActive(SceneRefs.instance.stars,false);
				referenceAtlas[0].replacement=Resources.Load("Atlases/"+SNOW_DAY_ATLAS_NAME,typeof(UIAtlas)) as UIAtlas;
				referenceAtlas[1].replacement=Resources.Load("Atlases/"+TILED_SNOW_DAY_ATLAS_NAME,typeof(UIAtlas)) as UIAtlas;
				
				break;
			case Scene.SNOW_NIGHT:
				SceneRefs.instance.snow.transform.position=Vector3.zero;
				NGUITools.SetActiveSelf(SceneRefs.instance.snow,true);
				NGUITools.SetActive(SceneRefs.instance.moon,true);
				NGUITools.SetActive(SceneRefs.instance.stars,true);
				referenceAtlas[0].replacement=Resources.Load("Atlases/"+SNOW_NIGHT_ATLAS_NAME,typeof(UIAtlas)) as UIAtlas;
				referenceAtlas[1].replacement=Resources.Load("Atlases/"+TILED_SNOW_NIGHT_ATLAS_NAME,typeof(UIAtlas)) as UIAtlas;
				break;
			default:
				break;
			}
		}
}
