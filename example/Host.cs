// The program's start: plays Unity's part for the player's scene.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.InputSystem;

/// <summary>
/// Every line from standard input becomes one simulated frame for a single player object, and the
/// method returns a report of the player's state after that frame.
/// </summary>
public class Host
{
    /// <summary>
    /// These fields are public so tests can read or stop the dust themselves, and the constructor
    /// copies them into the player's private fields.
    /// </summary>
    public readonly ParticleSystem jumpdust = new(), followDust = new();
    public GameObject touched;
    readonly GameObject player = new();
    readonly Coins coins = new GameObject().AddComponent<Coins>();
    /// <summary>
    /// One collision is reused for every "land" and "leave", so removing it from the contact list
    /// takes out exactly the object that was added. Its layer comes from the stub's layer table and
    /// is 1.
    /// </summary>
    readonly Collision2D ground = new() { gameObject = new() { tag = "Ground", layer = LayerMask.NameToLayer("Ground") } };

    public Host()
    {
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<Animator>();
        player.AddComponent<CapsuleCollider2D>();
        var movement = player.AddComponent<PlayerMovement>();
        movement.cn = coins;
        // These fields are non-public and can only be set by reflection. If one is renamed,
        // GetField returns null and SetValue throws a NullReferenceException here.
        var field = BindingFlags.NonPublic | BindingFlags.Instance;
        typeof(PlayerMovement).GetField("jumpdust", field).SetValue(movement, jumpdust);
        typeof(PlayerMovement).GetField("followDust", field).SetValue(movement, followDust);
        // Start is sent only after every component, the coin counter and both dust systems are in
        // place.
        player.SendMessage("Start");
    }

    public string Send(string line)
    {
        var words = line.Split(' ');
        var touching = player.GetComponent<CapsuleCollider2D>().touching;
        if (words[0] == "move")
            player.SendMessage("OnMove", new InputValue(new Vector2(float.Parse(words[1]), 0f)));
        if (words[0] is "jump" or "release")
            player.SendMessage("OnJump", new InputValue(words[0] == "jump" ? 1f : 0f));
        // The contact list changes before the collision message, so IsTouchingLayers already
        // reflects the landing or leaving when the handler runs.
        if (words[0] == "land")
            touching.Add(ground.gameObject);
        if (words[0] == "leave")
            touching.Remove(ground.gameObject);
        if (words[0] is "land" or "leave")
            player.SendMessage(words[0] == "land" ? "OnCollisionEnter2D" : "OnCollisionExit2D", ground);
        // Each touch builds a new object with the given tag, and touched keeps it so that a caller
        // can check whether it was destroyed.
        if (words[0] == "touch")
            player.SendMessage("OnTriggerEnter2D", (touched = new() { tag = words[1] }).AddComponent<Collider2D>());
        // Update runs after every line, even an unknown word, so every input counts as one frame.
        // "move" needs a number after it, parsed with the current culture, and without one Split
        // leaves no second word and the indexer throws.
        player.SendMessage("Update");
        // The animator flags are checked in this fixed order, and only the true ones are listed,
        // so "flags " with nothing after it means none are set.
        var flags = new[] { "isRunnig", "isJumping", "isDoubleJumping" }.Where(player.GetComponent<Animator>().GetBool);
        return $"{line}: velocity {player.GetComponent<Rigidbody2D>().velocity}, scale {player.transform.localScale.x}, flags {string.Join(" ", flags)}, "
            + $"jumpdust {jumpdust.isPlaying}, followDust {followDust.isPlaying}, coins {coins.coinsCount}";
    }

    static void Main()
    {
        // The loop ends when ReadLine returns null at the end of input.
        for (var host = new Host(); Console.ReadLine() is string line;)
            Console.WriteLine(host.Send(line));
    }
}
