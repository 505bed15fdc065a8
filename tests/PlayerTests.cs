// The player's jobs, through the host's events.
using System.Linq;
using Xunit;

public class PlayerTests
{
    /// <summary>
    /// xUnit creates a new instance of this class for each test, so every test starts with a fresh
    /// host.
    /// </summary>
    readonly Host host = new();

    /// <summary>
    /// All lines are sent in order but only the last report is kept, so the expected text must
    /// appear in the state after the final line. For example, "land", "move -1" checks only the
    /// output of "move -1".
    /// </summary>
    void Expect(string state, params string[] lines) => Assert.Contains(state, lines.Aggregate("", (_, line) => host.Send(line)));

    [Fact]
    public void RunsAndFacesItsWayWithDustOnlyOnTheGround()
    {
        Expect("(-5.00, 0.00), scale -1, flags isRunnig, jumpdust False, followDust False", "move -1");
        Expect("followDust True", "land", "move -1");
        Expect("(0.00, 0.00), scale -1, flags , jumpdust True, followDust False", "move 0");
        Expect("(5.00, 7.00), scale 1", "move 1", "jump");
    }

    [Fact]
    public void JumpsOnceMoreInTheAirOnlyOnAPress()
    {
        Expect("(0.00, 7.00), scale 1, flags isJumping, jumpdust True", "land", "jump");
        Expect("flags isJumping, jumpdust False", "leave", "release");
        Expect("flags isDoubleJumping, jumpdust True", "jump");
        // The dust is stopped by hand so the next assertion shows whether a third jump starts it
        // again.
        host.jumpdust.Stop();
        Expect("jumpdust False", "jump");
    }

    [Fact]
    public void LandingDisarmsTheDoubleJumpAndLeavingStopsTheDust()
    {
        Expect("flags , jumpdust True", "land", "jump", "leave", "jump", "land");
        Expect("flags , jumpdust False", "jump", "leave", "land", "leave", "jump");
    }

    [Fact]
    public void CollectsOnlyCoins()
    {
        Expect("coins 1", "touch Coins");
        // Here touched refers to the object from the most recent "touch".
        Assert.True(host.touched.destroyed);
        Expect("coins 1", "touch Enemy");
        Assert.False(host.touched.destroyed);
    }
}
