namespace SolroRel.GridSystem
{
	/// <summary>
	/// One place a wall can stand between squares; active when a wall stands there.
	/// </summary>
	public class WallSegment
	{
		public bool active;
	}
}
