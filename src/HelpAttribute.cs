using System;

/// <summary>
/// A short description of a dialog field, for people editing the layout.
/// </summary>
[AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
public class HelpAttribute : Attribute
{
    public string Text { get; private set; }

    public HelpAttribute(string text)
    {
        Text = text;
    }
}
