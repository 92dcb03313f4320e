// The start: does Unity's part for this game on the stand-in in stubs/ (builds each scene that the game
// asks for, runs frames, presses keys and delivers contacts as a player and the physics would).
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

// Plays one session through splash, menu and level and back to the menu, printing each scene the
// game asks for and what the level and its GameManager report. Each block builds its scene only
// after SceneManager.requested names it, so the blocks must stay in the order in which the game
// changes scenes.
Engine.Reset();
Application.quitting += () => Console.WriteLine("== The game quits");

Console.WriteLine("== Splash");
Scenes.Splash();
Engine.Run(2.1f);

Console.WriteLine("== " + SceneManager.requested);
Menu menu = Scenes.Menu();
Engine.Frame();
Console.WriteLine($"Music: {menu.music.title.text} by {menu.music.artist.text}");
// The name is placed in the input before EndEditing is called, so that call has text to read.
menu.username.textInput.text = "Finn";
menu.username.EndEditing();
Engine.Tap(KeyCode.L);
Engine.Tap(KeyCode.Space);
Engine.Run(1.1f);

Console.WriteLine("== Scene " + SceneManager.requested);
Level level = Scenes.Level();
Engine.Frame();
GameObject player = level.player.gameObject;
Engine.Collide(player, level.ground, Vector2.up);
Engine.Collide(player, level.hyena.gameObject, Vector2.up);
Engine.Trigger("OnTriggerEnter2D", player, level.coin.gameObject);
Engine.Trigger("OnTriggerEnter2D", player, level.chest.gameObject);
Engine.Tap(KeyCode.E);
Engine.Run(2.1f);
Engine.Trigger("OnTriggerExit2D", player, level.chest.gameObject);
Engine.Trigger("OnTriggerEnter2D", player, level.door.gameObject);
Engine.Tap(KeyCode.E);
Engine.Collide(player, level.snake.gameObject, Vector2.up);
Engine.Collide(GameObject.FindGameObjectWithTag("Deceased ball"), player, Vector2.up);
// The player collides with the boss eight times, once per pass, before the final object's state is
// printed.
for (int life = 0; life < 8; life++) Engine.Collide(player, level.boss.gameObject, Vector2.up);
Engine.Run(1.1f);
Console.WriteLine("Final object shown: " + level.final.activeSelf);
Engine.Trigger("OnTriggerEnter2D", player, level.archivement1.gameObject);
Engine.Trigger("OnTriggerEnter2D", player, level.archivement2.gameObject);
GameManager game = level.gameManager;
Console.WriteLine($"Points {game.PuntosTotales}, keys {game.LlavesRecogidas}, lives {game.vidas}");

Console.WriteLine("== The vulture's bombs take the last lives");
// Runs until Menu is requested, which PerderVida does once vidas reaches zero; calling Equals on
// the literal keeps a null request from throwing.
while (!"Menu".Equals(SceneManager.requested))
{
    Engine.Run(0.5f);
    // When no object has the tag, this pass only advances time.
    GameObject misile = GameObject.FindGameObjectWithTag("Misile");
    if (misile != null) Engine.Collide(misile, player, Vector2.up);
}

Console.WriteLine("== " + SceneManager.requested);
menu = Scenes.Menu();
Engine.Frame();
Engine.Tap(KeyCode.Escape);
Engine.Tap(KeyCode.Escape);
// GetInt returns 0 for a key that was never stored.
Console.WriteLine($"Achievements stored: 1 = {PlayerPrefs.GetInt("archivement[1]")}, 2 = {PlayerPrefs.GetInt("archivement[2]")}");
