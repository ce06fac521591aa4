/*
 * Drives the game scripts through the stub engine by sending Start, Update and the collision and
 * trigger messages by hand, so no gravity or collision detection runs between calls. Each test
 * builds bare objects, wires the scripts' fields itself and checks positions, velocities, rotation
 * or console text. Frame sets the held keys and then sends Update, so a key listed in two Frame
 * calls in a row is held but not newly pressed. The constructor points Console at a StringWriter,
 * which collects the stub's LoadScene and Debug.Log output.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The stand-in's Input is shared.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// Unlike Program's Make, the object is in no list, so it only hears messages sent to it
    /// directly.
    /// </summary>
    static GameObject Make(string tag = "Untagged", float y = 0)
    {
        var made = new GameObject(tag) { tag = tag };
        made.transform.position = new Vector3(0, y, 0);
        return made;
    }

    static void Frame(GameObject o, params string[] keys)
    {
        Input.SetKeys(keys);
        o.SendMessage("Update");
    }

    readonly StringWriter log = new();

    public GameTests() => Console.SetOut(log);

    [Fact]
    public void MenuButtons()
    {
        var menu = Make();
        menu.AddComponent<Start>();
        menu.AddComponent<MainMenu>();
        menu.AddComponent<Quit>();
        foreach (var button in new[] { "start", "menu", "quit" }) menu.SendMessage(button);
        Assert.True(Application.isQuitting);
        // Each message reaches only the component with that method: start loads SampleScene, menu
        // loads MainMenu, and quit prints a and sets the quit flag.
        Assert.Equal("LoadScene SampleScene Single\nLoadScene MainMenu Single\na\n", log.ToString());
    }

    static (GameObject, PlayerScript, Rigidbody) Player()
    {
        var player = Make("Player");
        var body = player.AddComponent<Rigidbody>();
        var script = player.AddComponent<PlayerScript>();
        script.Deaths = Make();
        script.Deaths.AddComponent<Text>();
        player.SendMessage("Start");
        return (player, script, body);
    }

    [Fact]
    public void PlayerMovesAndJumpsTwiceUntilACollision()
    {
        var (player, _, body) = Player();
        Assert.Equal("LoadScene 2D Additive\n", log.ToString());
        Frame(player, "w", "a");
        // One frame with w and a held moves both x and z by 0.1; s and d then bring it back to the
        // origin.
        Assert.Equal(0.1f, player.transform.position.x, 4);
        Assert.Equal(0.1f, player.transform.position.z, 4);
        Frame(player, "s", "d", "space");
        Assert.Equal(new Vector3(), player.transform.position);
        foreach (var keys in new[] { "", "space", "", "space" }) Frame(player, keys);
        // Space is newly pressed three times by here, yet velocity.y is only 10; after the End
        // collision one more press takes it to 15.
        Assert.Equal(10, body.velocity.y, 3);
        player.SendMessage("OnCollisionEnter", new Collision { gameObject = Make("End") });
        Assert.EndsWith("Finish\n", log.ToString());
        foreach (var keys in new[] { "", "space" }) Frame(player, keys);
        Assert.Equal(15, body.velocity.y, 3);
    }

    [Fact]
    public void TriggersSetTheRespawnPushUpAndLoadTheEnd()
    {
        var (player, script, body) = Player();
        script.checkpoint1 = Make("Checkpoint1", 1).transform;
        script.checkpoint2 = Make("Checkpoint2", 2).transform;
        script.checkpoint3 = Make("Checkpoint3", 3).transform;
        foreach (var trigger in new[] { script.checkpoint1, script.checkpoint3, script.checkpoint2, Make("upper").transform })
            player.SendMessage("OnTriggerEnter", trigger.gameObject.AddComponent<Collider>());
        Assert.Equal(10, body.velocity.y, 3);
        player.transform.position = new Vector3(5, -2.1f, 0);
        Frame(player);
        // Triggers came in the order 1, 3, 2, and the respawn is checkpoint 2's (0, 2, 0), the
        // last one entered.
        Assert.Equal(new Vector3(0, 2, 0), player.transform.position);
        Assert.Equal("Deaths: 1", script.Deaths.GetComponent<Text>().text);
        player.SendMessage("OnTriggerEnter", Make("End").AddComponent<Collider>());
        Assert.EndsWith("LoadScene End Single\n", log.ToString());
    }

    [Fact]
    public void Player2DMovesAndJumpsOnceUntilACollision()
    {
        var player = Make();
        var body = player.AddComponent<Rigidbody2D>();
        player.AddComponent<PlayerScript2D>();
        Frame(player, "d");
        Frame(player, "a", "d", "space");
        Frame(player, "space");
        Assert.Equal(0.6f, player.transform.position.x, 3);
        // Space stays held over the last three Frame calls, so only the first sees it newly
        // pressed; yet velocity.y goes from 6 to 12 after the collision, so the 2D jump needs no
        // fresh press.
        Assert.Equal(6, body.velocity.y, 3);
        player.SendMessage("OnCollisionEnter2D", new Collision2D());
        Frame(player, "space");
        Assert.Equal(12, body.velocity.y, 3);
    }

    // From the origin, 0.005 of the way to the player at (10, 0, 0) + (-5, 2.5, 0), facing +x.
    static void CameraFollows<T>(Action<T, GameObject> wire) where T : MonoBehaviour, new()
    {
        var player = Make();
        player.transform.position = new Vector3(10, 0, 0);
        var cam = Make();
        // wire fills the script's player and follow fields before Start runs.
        wire(cam.AddComponent<T>(), player);
        cam.SendMessage("Start");
        cam.SendMessage("LateUpdate");
        Assert.Equal(0.025f, cam.transform.position.x, 4);
        // 0.7071 is sin 45°, the y part of a quarter turn about y.
        Assert.Equal(0.7071f, cam.transform.rotation.y, 3);
    }

    [Fact]
    public void CameraFollowsThePlayer() => CameraFollows<camScript>((cam, player) => (cam.player, cam.follow) = (player, player.transform));

    [Fact]
    public void Camera2DFollowsThePlayer() => CameraFollows<CamScript2D>((cam, player) => (cam.player, cam.follow) = (player, player.transform));

    [Fact]
    public void FallingBlockFallsForThePlayerAndIsPutBack()
    {
        var player = Make("Player");
        var block = Make("Untagged", 5);
        block.AddComponent<fallingBlock>().Player = player;
        block.SendMessage("Start");
        block.SendMessage("OnCollisionEnter", new Collision { gameObject = Make() });
        // A collision with anything but the player adds no Rigidbody.
        Assert.Null(block.GetComponent<Rigidbody>());
        block.SendMessage("OnCollisionEnter", new Collision { gameObject = player });
        Assert.False(block.GetComponent<Rigidbody>().isKinematic);
        block.transform.position = new Vector3(0, 2, 0);
        block.transform.rotation = new Quaternion(1, 0, 0, 0);
        player.transform.position = new Vector3(0, -0.9f, 0);
        Frame(block);
        // Frame sends only Update, so nothing moves the block; with the player at y = -0.9 it
        // stays, at y = -1 it goes back to its Start position, upright and kinematic.
        Assert.Equal(2, block.transform.position.y);
        player.transform.position = new Vector3(0, -1, 0);
        Frame(block);
        Assert.Equal(new Vector3(0, 5, 0), block.transform.position);
        Assert.Equal(Quaternion.identity, block.transform.rotation);
        Assert.True(block.GetComponent<Rigidbody>().isKinematic);
    }
}
