using UnityEngine;

/// <summary>
/// Parameterless callback used for ad events.
/// </summary>
public delegate void AdmobDelegate();
