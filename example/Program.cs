// The engine's part: builds a level (a name is also a tag), then runs a frame for each line of input.
using UnityEngine;
using UnityEngine.UI;

// Any first argument other than "2d", or none at all, builds the 3D level.
bool twoD = args.Length > 0 && args[0] == "2d";
// dt is the stub's fixed 0.02 s step, taken once per input line.
const float z = -2.3f, dt = Time.fixedDeltaTime;
var objects = new List<GameObject>();

GameObject Make(string name, float x = 0, float y = 0, float z = 0)
{
    // The tag equals the name so tag checks in scripts see it; objects feeds the messages, physics
    // and collisions below.
    var made = new GameObject(name) { tag = name };
    made.transform.position = new Vector3(x, y, z);
    objects.Add(made);
    return made;
}

// Solids are 4 deep with their tops at y = 0, triggers 1 x 1 at y = 0.5.
Transform Box(string name, float x, float width, bool isTrigger = false)
{
    // Centred at y = -0.5 with height 1, a solid puts a player snapped onto it at y = 0, inside
    // any trigger there (y 0 to 1).
    var box = Make(name, x, isTrigger ? 0.5f : -0.5f, twoD ? 0 : z);
    box.transform.localScale = new Vector3(width, 1, isTrigger ? 1 : 4);
    box.AddComponent<Collider>().isTrigger = isTrigger;
    return box.transform;
}

var player = twoD ? Make("Player", 0, 1) : Make("Player", 6.9f, 1.6f, z);
var cam = Make("Camera");
cam.transform.position = player.transform.position + new Vector3(-5, 2.5f, 0);
GameObject deaths = null, block = null;
if (twoD)
{
    player.AddComponent<Rigidbody2D>();
    player.AddComponent<PlayerScript2D>();
    var follow = cam.AddComponent<CamScript2D>();
    (follow.player, follow.follow) = (player, player.transform);
    Box("Ground", 0, 20);
}
else
{
    player.AddComponent<Rigidbody>();
    var script = player.AddComponent<PlayerScript>();
    var follow = cam.AddComponent<camScript>();
    (follow.player, follow.follow) = (player, player.transform);
    deaths = Make("Deaths");
    deaths.AddComponent<Text>().text = "Deaths: 0";
    script.Deaths = deaths;
    Box("Ground", 8, 6);
    script.checkpoint1 = Box("Checkpoint1", 10, 1, true);
    block = Box("Block", 12, 2).gameObject;
    block.AddComponent<fallingBlock>().Player = player;
    Box("Ground", 17, 8);
    script.checkpoint2 = Box("Checkpoint2", 14, 1, true);
    Box("upper", 16, 1, true);
    script.checkpoint3 = Box("Checkpoint3", 18, 1, true);
    Box("End", 22, 2);
    Box("End", 22.5f, 1, true);
}
// Each button is named after the message its component handles, so a line containing start, quit
// or menu presses it.
Make("start").AddComponent<Start>();
Make("quit").AddComponent<Quit>();
Make("menu").AddComponent<MainMenu>();

bool Inside(Vector3 p, Transform box) =>
    Math.Abs(p.x - box.position.x) <= box.localScale.x / 2 &&
    Math.Abs(p.y - box.position.y) <= box.localScale.y / 2 &&
    Math.Abs(p.z - box.position.z) <= box.localScale.z / 2;

foreach (var o in objects) o.SendMessage("Start");
var touching = new HashSet<GameObject>();
string line;
// Runs until input ends or Quit sets Application.isQuitting.
for (int frame = 1; !Application.isQuitting && (line = Console.ReadLine()) != null; frame++)
{
    var words = line.Split();
    // Keys are set first so this line's words count as held through the frame, and GetKeyDown
    // compares them with the previous line.
    Input.SetKeys(words);
    // Find takes the first object with a name, so of the two named End only the solid gets the
    // message.
    foreach (var word in words) objects.Find(o => o.name == word)?.SendMessage(word);

    // Physics: bodies fall and move, then the player (a point) meets the boxes it is in.
    foreach (var o in objects)
    {
        if (o.GetComponent<Rigidbody>() is Rigidbody body)
        {
            // Non-kinematic bodies gain -9.81 x 0.02 = -0.1962 velocity per frame before moving.
            body.velocity = body.isKinematic ? new Vector3() : body.velocity + new Vector3(0, -9.81f * dt, 0);
            o.transform.position += body.velocity * dt;
        }
        if (o.GetComponent<Rigidbody2D>() is Rigidbody2D body2D)
        {
            body2D.velocity.y -= 9.81f * dt;
            o.transform.position += new Vector3(body2D.velocity.x, body2D.velocity.y, 0) * dt;
        }
    }
    // Compared with last frame's touching, so enter messages fire on the first frame inside and
    // again only after leaving.
    var now = new HashSet<GameObject>();
    foreach (var o in objects)
    {
        var collider = o.GetComponent<Collider>();
        if (collider == null || !Inside(player.transform.position, o.transform)) continue;
        now.Add(o);
        if (!collider.isTrigger)
        {
            // The player is lifted to the solid's top on every frame inside, and only downward
            // speed is cleared, so a jump still rises.
            player.transform.position.y = o.transform.position.y + o.transform.localScale.y / 2;
            if (player.GetComponent<Rigidbody>() is Rigidbody body) body.velocity.y = Math.Max(body.velocity.y, 0);
            if (player.GetComponent<Rigidbody2D>() is Rigidbody2D body2D) body2D.velocity.y = Math.Max(body2D.velocity.y, 0);
        }
        if (touching.Contains(o)) continue;
        // Triggers notify only the player; solids notify both sides, each given the other, or an
        // empty Collision2D in 2D.
        if (collider.isTrigger) player.SendMessage("OnTriggerEnter", collider);
        else foreach (var (to, other) in new[] { (player, o), (o, player) })
            to.SendMessage(twoD ? "OnCollisionEnter2D" : "OnCollisionEnter", twoD ? new Collision2D() : new Collision { gameObject = other });
    }
    touching = now;

    // LateUpdate follows every Update, so the camera sees the player's final position.
    foreach (var o in objects) o.SendMessage("Update");
    foreach (var o in objects) o.SendMessage("LateUpdate");
    Console.WriteLine($"{frame} player {player.transform.position} camera {cam.transform.position}" +
        (twoD ? "" : $" {deaths.GetComponent<Text>().text} block {block.transform.position}"));
}
