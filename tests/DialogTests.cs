/*
 * Checks the dialog manager and the interactable sequence by sending all console output into one
 * writer and comparing it with the expected text. The constructor empties the stub's static scene
 * and nulls both singletons before each test. Tests then build their objects, wake them head
 * first, and drive frames by setting Time.time and sending Update. Said returns what was written
 * since its last call, so each assertion sees only the output of the steps just before it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Febucci.UI;
using UnityEngine;
using UnityEngine.Events;
using Xunit;
using Object = UnityEngine.Object;

// One class: Time.time, the singletons, the scene and the console are static
public class DialogTests
{
    StringWriter output = new StringWriter();

    public DialogTests()
    {
        // Destroy only removes an object from the stub's static list, so looping until nothing is
        // found clears what earlier tests left behind.
        while (Object.FindObjectOfType<Object>() is Object obj)
            Object.Destroy(obj);
        DialogManager.Instance = null;
        InteractableSequence.instance = null;
        // Error output goes to the same writer, so LogError text also shows up in Said.
        Console.SetOut(output);
        Console.SetError(output);
    }

    // A woken head, and a manager that speaks through it
    DialogManager Scene()
    {
        HeadFace head = new HeadFace();
        head.transform.position = new Vector3 { y = 2 };
        // The head wakes before the manager, and a new AudioSource starts at the origin, so the
        // expected position (0, 2, 0) in clip logs can only come from the head.
        head.Awake();
        DialogManager dialog = new DialogManager { player = new TextAnimatorPlayer(), audiosource = new AudioSource() };
        dialog.Awake();
        return dialog;
    }

    string Said()
    {
        string said = output.ToString();
        output.GetStringBuilder().Clear();
        return said;
    }

    [Fact]
    public void StepsRunInOrderAndOnlyClipsSpeak()
    {
        DialogManager dialog = Scene();
        InteractableSequence sequence = new InteractableSequence();
        Interactable interactable = new Interactable { enabled = false };
        UnityEvent onBegin = new UnityEvent();
        onBegin.AddListener(() => Debug.Log("begun"));
        // The steps are kept in a private field, so reflection is the only way to fill them.
        typeof(InteractableSequence).GetField("sequences", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(sequence, new List<InteractableSequence.Sequence>
        {
            new InteractableSequence.Sequence { dialogAudio = new DialogAudioString { dialogLine = "Unheard" }, interactable = interactable, onBegin = onBegin },
            new InteractableSequence.Sequence { dialogAudio = new DialogAudioString { dialogLine = "Hello", audio = new AudioClip { name = "hello" } } },
        });
        sequence.Awake();

        // The first step has no clip: only its onBegin logs, its interactable is switched on and
        // no impatience timer starts.
        InteractableSequence.instance.NextSequenceObject();
        Assert.Equal("begun\n", Said());
        Assert.True(interactable.enabled);
        Assert.False(dialog.timerActive);

        InteractableSequence.instance.NextSequenceObject();
        Assert.True(dialog.timerActive);
        Assert.Equal("<fade>Hello</fade>\nPlaying clip 'hello' at (0, 2, 0)\nFinished Interaction Sequence!\n", Said());

        // Once past the last step, a further call writes nothing.
        InteractableSequence.instance.NextSequenceObject();
        Assert.Equal("", Said());
    }

    [Fact]
    public void LinesAreShownAndTheirClipsPlayedAtTheHead()
    {
        DialogManager dialog = Scene();

        dialog.AddDialogLine("Hi", new AudioClip { name = "hi" });
        // With false the line comes back without fade tags, and a null clip plays nothing.
        dialog.AddDialogLine("Plain", null, false);
        Assert.Equal("<fade>Hi</fade>\nPlaying clip 'hi' at (0, 2, 0)\nPlain\n", Said());
    }

    [Fact]
    public void IdlingSaysImpatientLinesTheLastRepeatingUntilStopped()
    {
        DialogManager dialog = Scene();
        dialog.impatienceTimer = 5;
        dialog.impatientLines = new DialogAudioString[] { new DialogAudioString { dialogLine = "A" }, new DialogAudioString { dialogLine = "B" } };
        void Frame(float time)
        {
            Time.time = time;
            dialog.SendMessage("Update");
        }

        // With a wait of 5, starting at 10 and adding a line at 14 leaves 2 seconds at 16, so
        // nothing is said. A then comes at 20 and B at 26, and B repeats at 32 as the last line.
        // Nothing is said at 100 after StopTimer.
        Frame(10);
        dialog.StartTimer();
        Time.time = 14;
        dialog.AddDialogLine("Busy", null, false);
        Frame(16);
        Assert.Equal("Busy\n", Said());
        Frame(20);
        Frame(26);
        Frame(32);
        dialog.StopTimer();
        Frame(100);
        Assert.Equal("<fade>A</fade>\n<fade>B</fade>\n<fade>B</fade>\n", Said());
    }

    [Fact]
    public void AwakeKeepsTheFirstAndInstanceFindsOrReportsOne()
    {
        Assert.Null(DialogManager.Instance);
        // With no manager in the scene, the getter returns null and logs an error.
        Assert.Contains("no instance of DialogManager", Said());

        DialogManager found = new DialogManager();
        // A manager that was never woken is still found, because the stub scene lists every object
        // made.
        Assert.Same(found, DialogManager.Instance);

        DialogManager.Instance = null;
        DialogManager first = new DialogManager();
        first.Awake();
        new DialogManager().Awake();
        // A second Awake leaves the first instance in place, and the sequence singleton below
        // behaves the same way.
        Assert.Same(first, DialogManager.Instance);

        InteractableSequence sequence = new InteractableSequence();
        sequence.Awake();
        new InteractableSequence().Awake();
        Assert.Same(sequence, InteractableSequence.instance);
    }
}
