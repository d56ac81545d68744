using UnityEngine;
using Xunit;

// the scripts share the engine's static state, so the tests run one at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class LevelTests
{
	[Fact]
	public void PercentChancePicksByWeight()
	{
		Random.InitState(7);
		var generator = new LevelGenerator();
		int[] picks = new int[3];
		for (int i = 0; i < 4000; i++) picks[generator.PercentChance(new float[] { 1, 3, 0 })]++;
		Assert.InRange(picks[1] / 4000f, 0.72f, 0.78f);
		Assert.Equal(0, picks[2]);
	}
}
