using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

// Clicking this button will advance the next event in a sequence of events
// This likely will be used for what dialog the TAs say during one specific interaction

public class InteractableSequence : MonoBehaviour
{
    // There can only be one!
    public static InteractableSequence instance;
    [Header("Debug")]
    public int nextEvent;

    [SerializeField]
    List<Sequence> sequences = new List<Sequence>();

    [Serializable]
    public struct Sequence // Defines a dialog for the TA's - a singular interaction sequence
    {
        public DialogAudioString dialogAudio;

        public Interactable interactable;

        public UnityEvent onBegin;
    }

    public void Awake()
    {
        // Only the first instance to wake is stored. Later ones still run but can't be reached
        // through instance.
        if (instance == null)
            instance = this;
    }

    public void NextSequenceObject() // Progress the sequence
    {
        // Once every step has run, further calls do nothing and nextEvent stays at the list count.
        if (nextEvent < sequences.Count)
        {
            Sequence sequence = sequences[nextEvent];

            // Execute event
            sequence.onBegin?.Invoke();

            // Enable this step's interactable
            if (sequence.interactable)
                sequence.interactable.enabled = true;

            // Add Dialog Line
            if (sequence.dialogAudio.audio != null)
            {
                // A step with no audio adds no dialog line and starts no timer.
                DialogManager.Instance.AddDialogLine(sequence.dialogAudio.dialogLine, sequence.dialogAudio.audio, true);

                DialogManager.Instance.StartTimer();
            }

            // Cycle to next interactable
            nextEvent++;

            // Check if we have completed the sequence
            if (nextEvent >= sequences.Count)
                EndInteractionSequence();
        }
    }

    /// <summary>
    /// Runs once, in the same call that runs the last step.
    /// </summary>
    void EndInteractionSequence()
    {
        Debug.Log("Finished Interaction Sequence!");
    }

}
