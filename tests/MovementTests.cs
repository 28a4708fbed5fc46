using UnityEngine;
using Xunit;

// The engine stand-in is static, so tests run one at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MovementTests
{
    [Fact]
    public void PlayerMovesByTheAxesUntilHit()
    {
        GameObject player = new GameObject("Player") { tag = "PlayerLight" };
        player.AddComponent<MeshRenderer>();
        player.AddComponent<SphereCollider>();
        player.AddComponent<LightMovement>();
        player.AddComponent<LightCollision>();
        for (int i = 0; i < 3; i++)
        {
            new GameObject("child").transform.parent = player.transform;
        }
        Engine.SetAxis("Horizontal", 1);
        Engine.Run(1);
        Assert.Equal(5, player.transform.position.x, 1);

        GameObject ball = new GameObject("DarkBall") { tag = "DarkBall" };
        ball.AddComponent<SphereCollider>();
        ball.transform.position = player.transform.position;
        Engine.Run(1);
        Engine.SetAxis("Horizontal", 0);
        Assert.Equal(5, player.transform.position.x, 1);
    }
}
