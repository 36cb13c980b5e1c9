using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The engine stand-in is one static world: each test loads the example's scenes and runs their frames, with no save file.
public abstract class GameTest
{
    protected const float frame = 1f / 30f;
    protected readonly StringWriter console = new StringWriter();

    static GameTest()
    {
        Application.persistentDataPath = Directory.CreateTempSubdirectory("conveyor-shop-tests").FullName;
        Scenes.Register();
    }

    protected GameTest()
    {
        File.Delete(Path.Combine(Application.persistentDataPath, "scores.ser"));
        SaveManager.Load();
        Console.SetOut(console);
    }

    protected static int Scene => SceneManager.GetActiveScene().buildIndex;

    protected static void Load(int scene)
    {
        SceneManager.LoadScene(scene);
        Time.RunFrame(frame);
    }

    protected static void Wait(float seconds)
    {
        for (int n = (int)MathF.Round(seconds / frame); n > 0; n--) Time.RunFrame(frame);
    }

    protected static T Tagged<T>(string tag) => GameObject.FindGameObjectWithTag(tag).GetComponent<T>();

    protected static EndPanel Panel() => Tagged<GameManager>("GameManager").endPanel.GetComponent<EndPanel>();

    protected static List<T> All<T>() => UnityEngine.Object.FindObjectsOfType(typeof(T)).Cast<T>().ToList();

    protected static string Parts(Component item) => string.Join(",", item.transform.Cast<Transform>().Select(t => t.name));

    // A live item on the belt with the same parts as the request.
    protected static DragObject Matching(DropObject request) => All<DragObject>().First(i => Parts(i) == Parts(request));

    // The item touches the request, one frame after the wait, so that the item's Start has run.
    protected static void Drop(Component item, DropObject request)
    {
        Time.RunFrame(frame);
        item.gameObject.SendMessage("OnTriggerEnter2D", request.GetComponent<Collider2D>());
    }

    protected int Count(string text) => console.ToString().Split(text).Length - 1;
}
