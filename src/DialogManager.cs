using Febucci.UI;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;

public class DialogManager : MonoBehaviour
{
    // UI references
    [Header("Setup")]
    public TMPro.TMP_Text text;
    public TextAnimatorPlayer player;

    [Header("Impatient Text")]
    public int impatienceTimer=30;
    public DialogAudioString[] impatientLines;

    [Header("Debug")]
    public bool timerActive;

    // Text being spoken, and a queue of the text to be said
    public DialogAudioString currentText;
    Queue<DialogAudioString> dialogQueue = new Queue<DialogAudioString>();

    // audiosource for speaking
    public AudioSource audiosource;

    // Single instance of this class, call as DialogManager.Instance
    private static DialogManager instance;

    // Impatient vars
    private int currentImpatientLine;
    private float impatientTime;

    public static DialogManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<DialogManager>();
            }

            if (instance == null)
            {
                Debug.LogError("There is no instance of DialogManager in the scene.");
            }

            return instance;
        }
        set
        {
            instance = value;
        }
    }

    // Makes DialogManager a singleton class
    public void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    void Update()
    {
        // Impatient system
        if (!timerActive)
        {
            return;
        }

        // Impatient time, add a line after some time passed and no dialogue happened
        if (impatientTime + impatienceTimer < Time.time) {
            AddDialogLine(impatientLines[currentImpatientLine].dialogLine, impatientLines[currentImpatientLine].audio, true);
            // Clamping makes the last impatient line repeat once all are used, e.g. with 3 lines
            // the index runs 0, 1, 2, 2.
            currentImpatientLine = Mathf.Clamp(currentImpatientLine + 1, 0, impatientLines.Length - 1);
            impatientTime = Time.time;
        }
    }

    // Add a line to the dialog queue to be read out by the dialog manager
    public void AddDialogLine(string text, AudioClip audio, bool doFade = true)
    {
        DialogAudioString dialog = new DialogAudioString();
        dialog.dialogLine = doFade ? "<fade>" + text + "</fade>" : text;

        if (audio != null)
        {
            dialog.audio = audio;
        }

        this.dialogQueue.Enqueue(dialog);
        // Any added line, impatient ones too, restarts the idle clock.
        this.impatientTime = Time.time;

        // The line is shown at once only when the queue was empty before it was added; otherwise
        // it waits for a later ProgressText call.
        if (this.dialogQueue.Count == 1)
        {
            this.ProgressText();
        }
    }

    // Moves to the next text out of the Queue and shows it
    public void ProgressText()
    {
        if (this.dialogQueue.Count > 0)
        {
            currentText = this.dialogQueue.Dequeue();
            player.ShowText(currentText.dialogLine);
            if (currentText.audio)
            {
                // Moves the source to the head so the clip plays from there.
                audiosource.transform.position = HeadFace.headPosition.position;
                audiosource.PlayOneShot(currentText.audio);
            }
        }
    }

    // Start and stop timer for dialog manager, will add impatient lines if player is not doing anything after some time.
    public void StartTimer()
    {
        timerActive = true;
        impatientTime = Time.time;
    }

    public void StopTimer()
    {
        timerActive = false;
        // Infinity keeps the Update check false even if timerActive is set again without
        // StartTimer.
        impatientTime = float.PositiveInfinity;
    }
}
