using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The tests share the stand-in's one process state, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a reset stand-in, in the folder that holds the save file. The audio
/// object is made once, as the game keeps it: ExtensionMethods finds its masters only once.
/// </summary>
public abstract class Stage
{
    static GameObject audio;

    protected Stage(string scene = "Level1")
    {
        string root = System.AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(root, "Save", "Save Information.csv")))
        {
            root = Path.GetDirectoryName(root);
        }
        Directory.SetCurrentDirectory(root);
        if (audio == null)
        {
            Host.Reset(scene);
            audio = Build.Audio();
            Host.Step();
        }
        Host.Reset(scene, audio);
        foreach (AudioSource source in audio.GetComponentsInChildren<AudioSource>())
        {
            source.volume = 1;
            source.clipsPlayed.Clear();
        }
        Music.stopSound();
        Music.MaxVolume = 1;
    }

    protected static BGMMaster Music => audio.GetComponentInChildren<BGMMaster>();
    protected static AudioSource MusicSource => Music.GetComponent<AudioSource>();
    protected static AudioSource EffectsSource => audio.GetComponentInChildren<SFXMaster>().GetComponent<AudioSource>();

    /// <summary>A press that starts in the next frame and ends after it.</summary>
    protected static void Press(string button)
    {
        Input.SetButton(button, true);
        Host.Step();
        Input.SetButton(button, false);
    }

    protected static void Press(KeyCode key)
    {
        Input.SetKey(key, true);
        Host.Step();
        Input.SetKey(key, false);
    }

    /// <summary>Reads a script's private state.</summary>
    protected static T Private<T>(object target, string field) =>
        (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);

    /// <summary>Gives each unset public object or text field of a script a child of the parent, named after the field.</summary>
    protected static void Fill(Component script, GameObject parent)
    {
        foreach (FieldInfo field in script.GetType().GetFields().Where(f => f.GetValue(script) == null))
        {
            if (field.FieldType == typeof(GameObject))
            {
                field.SetValue(script, Build.Object(field.Name, parent: parent));
            }
            else if (field.FieldType == typeof(UnityEngine.UI.Text))
            {
                field.SetValue(script, Build.Object(field.Name, parent: parent).AddComponent<UnityEngine.UI.Text>());
            }
        }
    }

    /// <summary>The dialogue box: its name label first, then the typed text with its choice buttons.</summary>
    protected static DialogueScript DialogueBox()
    {
        GameObject box = Build.Object("Dialogue Box");
        Build.Object("Name", parent: box).AddComponent<UnityEngine.UI.Text>();
        GameObject text = Build.Object("Dialogue", parent: box);
        text.AddComponent<UnityEngine.UI.Text>();
        GameObject choices = Build.Object("Choice Canvas", parent: box);
        choices.SetActive(false);
        DialogueScript dialogue = text.Add<DialogueScript>(d => { d.ChoiceCanvas = choices; d.textSpeed = 0.05f; });
        box.Activate();
        Build.Object("Dialogue Manager").Activate().AddComponent<DialogueManager>();
        return dialogue;
    }

    /// <summary>A level with its GameMaster (no intro), which the enemy hp table needs.</summary>
    protected static GameMaster Level(bool twoPlayers = false)
    {
        Build.DataTransfer(1, 1);
        Build.Camera();
        GameMaster gameMaster = Build.GameMaster(null);
        gameMaster.startEffect = false;
        gameMaster.testWith2Players = twoPlayers;
        return gameMaster;
    }

    /// <summary>A player bullet that has started, so it carries PlayerStats' damage.</summary>
    protected static Collider2D PlayerBullet()
    {
        GameObject bullet = Build.Object("Bullet", "PlayerBullet");
        bullet.AddComponent<PlayerBullet>();
        Collider2D collider = bullet.Activate().AddComponent<BoxCollider2D>();
        Host.Step();
        return collider;
    }

    protected static int Count(string tag) => GameObject.FindGameObjectsWithTag(tag).Length;

    protected static int CountNamed(string name) => Object.FindObjectsOfType<Transform>().Count(t => t.name == name);

    /// <summary>Steps until the condition holds, at most the given number of frames.</summary>
    protected static int StepUntil(System.Func<bool> done, int frames = 3000)
    {
        int stepped = 0;
        while (!done() && stepped < frames)
        {
            Host.Step();
            stepped++;
        }
        Assert.True(done(), "condition not reached in " + frames + " frames");
        return stepped;
    }
}
