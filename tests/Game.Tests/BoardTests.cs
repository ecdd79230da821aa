/*
 * Checks the first tile's board and the encounter set up on it. The board tests cover squares,
 * path nodes and line of sight cut by walls, and A* paths that depend on allegiance. The encounter
 * test covers the placed units, the spawn point and stats scaled by difficulty. Every test starts
 * from LoadBoard, which loads the scene and waits for formation setup; CombatTests reuses it
 * through internal access. The last test reloads through Engine.Reset and Program.Start after
 * editing the difficulty asset.
 */
using System.Collections.Generic;
using System.Linq;
using DifficultySetting;
using Encounter;
using Host;
using SolroRel;
using SolroRel.GameStates;
using SolroRel.GridSystem;
using SolroRel.LineOfSightSystem;
using SolroRel.Pathfinding;
using SolroRel.Units;
using SolroRel.Units.UnitEffects;
using SolroRel.Zones;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The board of the first tile (8×8, corners empty, a wall between rows 3 and 4 over columns 1–2
	/// and 5–6 with its middle corners) and the units the encounter places on it.
	/// </summary>
	public class BoardTests
	{
		/// <summary>
		/// The first tile's scene with a human first player, waiting in formation setup: the board is
		/// built, the units placed, and nothing moves.
		/// </summary>
		internal static void LoadBoard()
		{
			Scene.Load(true);
			WaitForFormation();
		}

		private static void WaitForFormation()
		{
			// Allows up to 10 seconds of game time for the state machine to reach
			// HeroFormationSetup.
			Assert.True(Scene.RunUntil(() => GameController.CurrentGameStateID == GameStateID.HeroFormationSetup, 10f));
		}

		private static GridPoint P(int x, int y)
		{
			return new GridPoint(x, y);
		}

		/// <summary>
		/// The returned path starts with the start point itself, as the expected lists below show.
		/// </summary>
		private static List<GridPoint> Path(int fromX, int fromY, int toX, int toY, Allegiance allegiance)
		{
			return AStar.astar.FindPath(P(fromX, fromY), P(toX, toY), allegiance);
		}

		[Fact]
		public void GenerateGridBuildsASquarePerGridSquareWithPathNodesThatWallsCutForPathsAndSight()
		{
			LoadBoard();

			// There are 8 × 8 = 64 squares. Grid point (x, y) sits at world (x, 0, y). A
			// coordinate outside 0–7 on either axis gives null.
			Assert.Equal(64, Object.FindObjectOfType<DungeonController>().GetComponentsInChildren<SquareScript>().Length);
			ISquareScript square = DungeonController.GetSquareScript(3, 5);
			Assert.Same(square, DungeonController.GetSquareScript(P(3, 5)));
			Assert.Equal(P(3, 5), square.GridPoint);
			Assert.Equal(new Vector3(3f, 0f, 5f), square.WorldPos);
			Assert.Null(DungeonController.GetSquareScript(-1, 0));
			Assert.Null(DungeonController.GetSquareScript(8, 0));
			Assert.Null(DungeonController.GetSquareScript(P(0, 8)));

			// Empty corners are neither walkable nor open and have no path node.
			ISquareScript corner = DungeonController.GetSquareScript(0, 0);
			Assert.Equal(SquareType.Empty, corner.Type);
			Assert.False(corner.Walkable);
			Assert.False(corner.IsOpen);
			Assert.Null(PathNode.GetPathNode(0, 0));

			// (1,3) lies just below the wall. It links to neither (1,4) nor the diagonal (2,4), in
			// either direction, but it still links to (0,4). Column 3 has no wall.
			PathNode belowWall = PathNode.GetPathNode(1, 3);
			Assert.False(belowWall.NodeInNeighbors(PathNode.GetPathNode(1, 4)));
			Assert.False(PathNode.GetPathNode(1, 4).NodeInNeighbors(belowWall));
			Assert.False(belowWall.NodeInNeighbors(PathNode.GetPathNode(2, 4)));
			Assert.True(belowWall.NodeInNeighbors(PathNode.GetPathNode(0, 4)));
			Assert.True(PathNode.GetPathNode(3, 3).NodeInNeighbors(PathNode.GetPathNode(3, 4)));

			// Sight runs clear down column 0 and beside the wall. The wall cuts it at columns 1
			// and 5–6, including the diagonal step (1,3)→(2,4). A line from the empty corner (0,0)
			// fails.
			Assert.True(LineOfSight.HasLineOfSightFromTo(P(0, 1), P(0, 6)));
			Assert.True(LineOfSight.HasLineOfSightFromTo(P(1, 1), P(6, 2)));
			Assert.False(LineOfSight.HasLineOfSightFromTo(P(1, 1), P(1, 6)));
			Assert.False(LineOfSight.HasLineOfSightFromTo(P(6, 6), P(5, 1)));
			Assert.False(LineOfSight.HasLineOfSightFromTo(P(1, 3), P(2, 4)));
			Assert.True(LineOfSight.HasLineOfSightFromTo(P(3, 3), P(2, 4)));
			Assert.False(LineOfSight.HasLineOfSightFromTo(P(0, 0), P(1, 1)));
		}

		[Fact]
		public void AStarGoesAroundWallsAndEmptyCornersAndThroughOnlyItsOwnSide()
		{
			LoadBoard();

			// The wall blocks the straight step, so the path goes west to (0,3) and then
			// diagonally to (1,4).
			Assert.Equal(new[] { P(1, 3), P(0, 3), P(1, 4) }, Path(1, 3, 1, 4, Allegiance.Heroes));

			Assert.Equal(new[] { P(5, 0), P(6, 1) }, Path(5, 0, 6, 1, Allegiance.Heroes));
			// A diagonal is allowed in open ground but not past the empty corner (0,0), so
			// (0,1)→(1,0) goes through (1,1).
			Assert.Equal(new[] { P(0, 1), P(1, 1), P(1, 0) }, Path(0, 1, 1, 0, Allegiance.Heroes));

			// Heroes stand on (2,1), (3,1) and (4,1).
			Assert.Equal(new[] { P(3, 0), P(3, 1), P(3, 2) }, Path(3, 0, 3, 2, Allegiance.Heroes));
			// Consul paths cannot cross hero squares, so this one detours around (2,1)–(4,1). A
			// hero square is still reachable as the goal itself.
			List<GridPoint> consulPath = Path(3, 0, 3, 2, Allegiance.Consul);
			Assert.Equal(P(3, 2), consulPath.Last());
			Assert.DoesNotContain(consulPath, point => point.y == 1 && point.x >= 2 && point.x <= 4);
			Assert.Equal(new[] { P(3, 0), P(3, 1) }, Path(3, 0, 3, 1, Allegiance.Consul));
			// Past the goblin on (2,6), by a cheaper way to a square already reached.
			Assert.Equal(new[] { P(5, 1), P(5, 2), P(5, 3), P(4, 4), P(3, 5), P(3, 6), P(2, 7) }, Path(5, 1, 2, 7, Allegiance.Heroes));

			// WalkableForAllegiance is the single-step rule behind this: a hero square blocks
			// Consul but not Heroes.
			PathNode from = PathNode.GetPathNode(3, 0);
			Assert.True(GridZoneController.WalkableForAllegiance(from, PathNode.GetPathNode(3, 1), Allegiance.Heroes));
			Assert.False(GridZoneController.WalkableForAllegiance(from, PathNode.GetPathNode(3, 1), Allegiance.Consul));
			Assert.True(GridZoneController.WalkableForAllegiance(from, PathNode.GetPathNode(4, 0), Allegiance.Consul));
		}

		[Fact]
		public void TheEncounterPlacesHeroesEnemiesAndSpawnersWithStatsFromDataAndDifficulty()
		{
			LoadBoard();

			UnitScript knight = Unit(2, 1);
			Assert.Equal(new[] { "Knight", "Cleric", "Mage" }, new[] { Unit(2, 1).Name, Unit(3, 1).Name, Unit(4, 1).Name });
			Assert.False(DungeonController.GetSquareScript(5, 1).IsOccupied);
			Assert.Equal(Allegiance.Heroes, knight.Allegiance);
			Assert.Equal(new[] { 8, 8, 2, 3 }, new[] { knight.MaxHealth, knight.CurrentHealth, knight.CurrentArmor, knight.MovementRange });
			UnitScript goblin = Unit(2, 6);
			Assert.Equal("Goblin", goblin.Name);
			Assert.Equal(Allegiance.Consul, goblin.Allegiance);
			Assert.Equal(new[] { 3, 3, 1, 3 }, new[] { goblin.MaxHealth, goblin.CurrentHealth, goblin.CurrentArmor, goblin.MovementRange });
			Assert.Equal("Goblin Archer", Unit(3, 7).Name);
			Assert.Equal(7, UnitController.GetUnits().Count);

			foreach (UnitScript unit in UnitController.GetUnits())
			{
				Assert.Same(unit, unit.CurrentSquare.OccupyingObject);
				Assert.Equal(unit.CurrentSquare.WorldPos, unit.WorldPos);
			}

			// The one spawn point occupies (6,6) like a unit, belongs to Consul and has 6 max
			// health.
			SpawnPoint nest = Assert.Single(SpawnPointController.Instance.GetAllSpawnPoints());
			Assert.Same(nest, DungeonController.GetSquareScript(6, 6).OccupyingObject);
			Assert.Equal(P(6, 6), nest.GridPoint);
			Assert.Equal(Allegiance.Consul, nest.Allegiance);
			Assert.Equal(6, nest.MaxHealth);

			// A unit's graphics sit under a Graphics child. The activation circle uses the
			// allegiance colour at alpha 0.125, and the selection circle starts hidden.
			Assert.Equal("Graphics", knight.UnitGraphicsTransform.parent.name);
			Assert.Same(knight.transform, knight.UnitGraphicsTransform.parent.parent);
			UnitCircle[] circles = knight.GetComponentsInChildren<UnitCircle>(true);
			Color teamColor = SpecialColors.GetAllegianceColor(Allegiance.Heroes);
			teamColor.a = 0.125f;
			Assert.Equal(teamColor, circles.Single(circle => circle.name == "Activation Circle").GetComponent<Image>().color);
			Assert.False(circles.Single(circle => circle.name == "Selection Circle").gameObject.activeSelf);

			// Enemy armour scales Elite ranks and above only, so not the Minion goblin's.
			Engine.Reset();
			// The loaded Normal asset is edited before Program.Start, so the rebuilt units take
			// the new modifiers. Knight health becomes 8 × 0.5 = 4 and movement 3 × 2 = 6, with
			// armour still 2. Goblin health becomes 3 × 2 = 6, with armour 1 and movement 3
			// unchanged.
			Difficulty difficulty = Resources.Load<Difficulty>("Difficulties/Normal");
			difficulty.EnemyHealthStatModifier = 2f;
			difficulty.EnemyArmorStatModifier = 2f;
			difficulty.PlayerHealthStatModifier = 0.5f;
			difficulty.PlayerMovementStatModifier = 2f;
			Program.Start(true);
			WaitForFormation();

			Assert.Equal(new[] { 4, 4, 2, 6 }, new[] { Unit(2, 1).MaxHealth, Unit(2, 1).CurrentHealth, Unit(2, 1).CurrentArmor, Unit(2, 1).MovementRange });
			Assert.Equal(new[] { 6, 1, 3 }, new[] { Unit(2, 6).MaxHealth, Unit(2, 6).CurrentArmor, Unit(2, 6).MovementRange });
		}

		private static UnitScript Unit(int x, int y)
		{
			return (UnitScript)DungeonController.GetSquareScript(x, y).OccupyingObject;
		}
	}
}
