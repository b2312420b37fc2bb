using System.Collections.Generic;

public static class UserDataController {

	/// <summary>
	/// Easy to hard. Index 0 is not played; once the last entry's chops are reached, play stays
	/// on the last entry.
	/// </summary>
	public static void init(){
		UserData.levels=new List<UserData.Level>();
		UserData.levels.Add(new UserData.Level(0,0.10f,0.30f,0.10f,0.50f,0.80f));
		UserData.levels.Add(new UserData.Level(10,0.10f,0.30f,0.10f,0.50f,0.80f));
		UserData.levels.Add(new UserData.Level(25,0.12f,0.35f,0.10f,0.45f,0.75f));
		UserData.levels.Add(new UserData.Level(45,0.14f,0.40f,0.10f,0.40f,0.70f));
		UserData.levels.Add(new UserData.Level(70,0.16f,0.45f,0.10f,0.35f,0.65f));
		UserData.levels.Add(new UserData.Level(100,0.18f,0.50f,0.10f,0.30f,0.60f));
		UserData.levels.Add(new UserData.Level(140,0.20f,0.50f,0.10f,0.25f,0.55f));
	}
}
