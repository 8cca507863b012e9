using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The pet-like companion object that follows a player.
/// </summary>
public class UEFollowing : UEObject
{
    public bool Visible;
}
