/*
 * Checks timed, speed-based and relative moves and a rotation against simulated time and end
 * positions. Also checks that the dealer builds a 30-card deck with the expected suits and ranks,
 * and that it empties and refills it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MotionAndDeckTests : Play
{
	/// <summary>
	/// Starts the motion on the mover and runs the engine until nothing is pending. It returns the
	/// simulated seconds taken.
	/// </summary>
	static float Run(MoveObject move, System.Collections.IEnumerator motion)
	{
		float start = Time.time;
		move.StartCoroutine(motion);
		Engine.RunUntilIdle();
		return Time.time - start;
	}

	[Fact]
	public void MovesLandOnTheirEndsInTheirTime()
	{
		MoveObject move = new GameObject("Mover").AddComponent<MoveObject>();
		Transform t = move.gameObject.transform;
		// The range allows for frame granularity around the 0.5 seconds asked for.
		Assert.InRange(Run(move, move.Translation(t, new Vector3(0, 0), new Vector3(10, 0), 0.5f, MoveObject.MoveType.Time)), 0.48f, 0.54f);
		Assert.Equal(10, t.position.x);
		// By speed: 10 units at 5 a second take 2 seconds.
		Assert.InRange(Run(move, move.Translation(t, new Vector3(10, 0), new Vector3(0, 0), 5, MoveObject.MoveType.Speed)), 1.98f, 2.04f);
		Assert.Equal(0, t.position.x);
		Run(move, move.TranslateTo(t, new Vector3(3, 4), 0.2f, MoveObject.MoveType.Time));
		// This overload moves by an offset, so (3,4) plus (1,1) lands on (4,5).
		Run(move, move.Translation(t, new Vector3(1, 1), 0.2f, MoveObject.MoveType.Time));
		Assert.Equal((4f, 5f), (t.position.x, t.position.y));
		Run(move, move.Rotation(t, new Vector3(0, 0, 90), 0.5f));
		// A 90 degree turn about z gives a quaternion whose z and w both equal the sine of 45
		// degrees.
		Assert.Equal(0.7071, t.rotation.z, 3);
		Assert.Equal(0.7071, t.rotation.w, 3);
	}

	[Fact]
	public void TheDeckHoldsThirtyDistinctCardsAndEachDealRemovesOne()
	{
		GameObject g = new GameObject("Dealer");
		g.AddComponent<CardValuesGroup>();
		Dealer dealer = g.AddComponent<Dealer>();
		dealer.createDeck();
		Assert.Equal(30, dealer.getCardValuesCount());
		CardValue[] dealt = Enumerable.Range(0, 30).Select(i => dealer.DealACard()).ToArray();
		Assert.False(dealer.hasCardValues());
		Assert.Equal(30, dealt.Distinct().Count());
		// Suits 1 to 4 hold 7, 7, 8 and 8 cards, which sum to 30.
		Assert.Equal(new[] { 7, 7, 8, 8 }, dealt.GroupBy(c => c.suite).OrderBy(s => s.Key).Select(s => s.Count()));
		// Suits 3 and 4 run from 7 to 14, while the others start at 8.
		Assert.All(dealt, c => Assert.InRange(c.rank, c.suite >= 3 ? 7 : 8, 14));
		dealer.createDeck();
		Assert.Equal(30, dealer.getCardValuesCount());
	}
}
