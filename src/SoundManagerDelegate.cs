/*
 * Callback type for the SoundManager hash events, given the manager that raised the event.
 */
using UnityEngine;

public delegate void SoundManagerDelegate(SoundManager sound);
