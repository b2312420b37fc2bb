using System.Collections.Generic;

/// <summary>
/// The level table; play starts at index 1.
/// </summary>
public class UserData {

	public class Level {
		/// <summary>
		/// Chops in the round, a running total, that end this level.
		/// </summary>
		public int chops;
		/// <summary>
		/// Time bar drained a second.
		/// </summary>
		public float monkeySpeed;
		public float flipProb;
		public float flipVariance;
		/// <summary>
		/// Cumulative chances of a gap of two and of three trunk segments; the rest is four.
		/// </summary>
		public float prob1LogGap;
		public float prob2LogGap;

		public Level(int chops,float monkeySpeed,float flipProb,float flipVariance,float prob1LogGap,float prob2LogGap){
			this.chops=chops;
			this.monkeySpeed=monkeySpeed;
			this.flipProb=flipProb;
			this.flipVariance=flipVariance;
			this.prob1LogGap=prob1LogGap;
			this.prob2LogGap=prob2LogGap;
		}
	}

	public static List<Level> levels;
}
