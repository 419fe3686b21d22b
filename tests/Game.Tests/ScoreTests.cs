/*
 * Flies the chicken forward along negative x and checks the score is the distance over 10,
 * truncated (x = -27 gives 2), shown as "2m", kept as the record and matched by one scenery copy
 * per point.
 */
using UnityEngine;
using Xunit;

public class ScoreTests : GameTest
{
    [Fact]
    public void FlyingForwardRaisesTheScoreItsTextAndTheRecordAndSpawnsSceneryAtEachStep()
    {
        chickenmove chicken = PlayScene.Build();
        instBackground scenery = Add<instBackground>("Scenery", new Vector3(-50, 0, 0));
        scenery.startAmount = 0;
        scenery.RunDistance = 1;
        Host.Hold(KeyCode.Space);
        Host.Hold(KeyCode.W);
        Host.Run(4);

        int score = scoreCounter.currentScore;
        Assert.True(score >= 2);
        Assert.Equal((int)(-chicken.transform.position.x / 10), score);
        Assert.Equal(score + "m", chicken.GetComponent<scoreCounter>().UI.DistanceText.text);
        Assert.Equal(score, scoreCounter.recordScore);
        Assert.Equal(score, Count("Scenery(Clone)"));

        // A reset and rebuilt scene zero the current score but keep the static record.
        Host.Reset();
        PlayScene.Build();
        Host.Step();
        Assert.Equal(score, scoreCounter.recordScore);
        Assert.Equal(0, scoreCounter.currentScore);
    }
}
