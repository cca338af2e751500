using System.Collections.Generic;
using System.Reflection;
using Febucci.UI;
using UnityEngine;
using UnityEngine.Events;

// Plays the engine's part for one scene: the TA says one line per argument, a click apart
HeadFace head = new HeadFace();
head.transform.position = new Vector3 { y = 1.7f };

DialogManager dialog = new DialogManager { player = new TextAnimatorPlayer(), audiosource = new AudioSource(), impatienceTimer = 3 };
dialog.impatientLines = new DialogAudioString[]
{
    new DialogAudioString { dialogLine = "Are you still there?", audio = new AudioClip { name = "still-there" } },
    new DialogAudioString { dialogLine = "Take your time.", audio = new AudioClip { name = "take-your-time" } },
};

// One step per argument, then a last one that quiets the TA
List<InteractableSequence.Sequence> steps = new List<InteractableSequence.Sequence>();
foreach (string line in args)
    steps.Add(Step(new DialogAudioString { dialogLine = line, audio = new AudioClip { name = line } }, new Interactable { enabled = false }));
steps.Add(Step(new DialogAudioString(), null));
steps[steps.Count - 1].onBegin.AddListener(dialog.StopTimer);

InteractableSequence sequence = new InteractableSequence();
typeof(InteractableSequence).GetField("sequences", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(sequence, steps);
head.Awake();
dialog.Awake();
sequence.Awake();

// Frames of half a second, a click every ten seconds
for (int frame = 0; frame < steps.Count * 20; frame++)
{
    Time.time = frame * 0.5f;
    if (frame % 20 == 0)
        sequence.NextSequenceObject();
    dialog.SendMessage("Update");
}

InteractableSequence.Sequence Step(DialogAudioString dialogAudio, Interactable interactable)
{
    int number = steps.Count + 1;
    UnityEvent onBegin = new UnityEvent();
    onBegin.AddListener(() => Debug.Log("Step " + number + " began"));
    return new InteractableSequence.Sequence { dialogAudio = dialogAudio, interactable = interactable, onBegin = onBegin };
}
