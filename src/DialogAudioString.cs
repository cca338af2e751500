using System;
using UnityEngine;

// A line for a TA to say, with the clip that speaks it
[Serializable]
public struct DialogAudioString
{
    public string dialogLine;
    public AudioClip audio;
}
