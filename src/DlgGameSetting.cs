/*
 * Binds two check boxes and two sliders to the music and sound fields of the global config's
 * SysSet. OnInit hooks each control to its handler once, and OnShow copies the stored values into
 * the controls. Each later change writes one field back and then calls ApplySystemSetting(true).
 */
using UnityEngine;

/// <summary>
/// The sound page of the settings: music and sound effects on/off and their volumes, kept in the
/// system settings (applied and saved at once).
/// </summary>
public class DlgGameSetting : DlgPanel
{
    public DlgCheckBox _musicCheck;
    public DlgCheckBox _soundCheck;
    public UISlider _musicVolume;
    public UISlider _soundVolume;

    /// <summary>
    /// Each control is optional; a missing one is simply left unhooked.
    /// </summary>
    public override void OnInit()
    {
        base.OnInit();
        if (_musicCheck != null)
        {
            _musicCheck.SetOnCheckCallback(OnMusicCheck);
        }
        if (_soundCheck != null)
        {
            _soundCheck.SetOnCheckCallback(OnSoundCheck);
        }
        if (_musicVolume != null)
        {
            EventDelegate.Add(_musicVolume.onChange, OnMusicVolume);
        }
        if (_soundVolume != null)
        {
            EventDelegate.Add(_soundVolume.onChange, OnSoundVolume);
        }
    }

    public override void OnShow()
    {
        base.OnShow();
        UpdateSoundSetting();
    }

    /// <summary>
    /// Shows the stored music and sound settings.
    /// </summary>
    public void UpdateSoundSetting()
    {
        UEConfig config = UEGlobal.GetConfig();
        // With no config, the controls keep whatever values they last showed.
        if (config == null)
        {
            return;
        }
        if (_musicCheck != null)
        {
            _musicCheck.SetChecked(config.SysSet.MusicOpen, false);
        }
        if (_soundCheck != null)
        {
            _soundCheck.SetChecked(config.SysSet.SoundOpen, false);
        }
        if (_musicVolume != null)
        {
            _musicVolume.value = config.SysSet.MusicVolume;
        }
        if (_soundVolume != null)
        {
            _soundVolume.value = config.SysSet.SoundVolume;
        }
    }

    private void OnMusicCheck(bool isChecked)
    {
        UEConfig config = UEGlobal.GetConfig();
        if (config != null)
        {
            // The field is set before ApplySystemSetting so that the apply step sees the new
            // value; the same order holds in all four handlers.
            config.SysSet.MusicOpen = isChecked;
            config.ApplySystemSetting(true);
        }
    }

    private void OnSoundCheck(bool isChecked)
    {
        UEConfig config = UEGlobal.GetConfig();
        if (config != null)
        {
            config.SysSet.SoundOpen = isChecked;
            config.ApplySystemSetting(true);
        }
    }

    /// <summary>
    /// Reads _musicVolume directly, which is safe because this handler is only registered when that
    /// slider is non-null.
    /// </summary>
    private void OnMusicVolume()
    {
        UEConfig config = UEGlobal.GetConfig();
        if (config != null)
        {
            config.SysSet.MusicVolume = _musicVolume.value;
            config.ApplySystemSetting(true);
        }
    }

    private void OnSoundVolume()
    {
        UEConfig config = UEGlobal.GetConfig();
        if (config != null)
        {
            config.SysSet.SoundVolume = _soundVolume.value;
            config.ApplySystemSetting(true);
        }
    }
}
