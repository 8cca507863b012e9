/*
 * Tracks the game's language choice in one shared instance and turns it into localized file paths
 * and language-picker labels. The current language is read from PlayerPrefs on the first
 * GetCurLanguage call and cached; SetCurLanguage overwrites both the cache and the stored value.
 * LoadSupportLanguageList reads enum names from a text file, one per line, and falls back to
 * UEDistrictConf's list when none parse. Path helpers add the current language name as a file-name
 * prefix or test for it, and leave paths unchanged for def.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using BelraVex;

public class UELanguage
{
	public static UELanguage Get()
	{
		return mInstance;
	}

	/// <summary>
	/// 获取游戏支持的语言.
	/// </summary>
	/// <returns>支持语言列表.</returns>
	public List<LANGUAGE> GetSupportLanguages()
	{
		return mLstSupportLanguage;
	}

	/// <summary>
	/// 获取游戏当前使用的语言。
	/// </summary>
	/// <returns>当前使用的语言.</returns>
	public LANGUAGE GetCurLanguage()
	{
		// The flag makes the PlayerPrefs read happen at most once, so later changes to the stored
		// value are not seen until SetCurLanguage runs.
		if (!mSelectionLoaded)
		{
			string lanstr = PlayerPrefs.GetString(LANGUAGE_SELECTION_KEY);
			if (string.IsNullOrEmpty(lanstr))
			{
				mCurLanguage = LANGUAGE.def;
			}
			else
			{
				// An unparsable stored name falls back to def and is logged. The flag is still set
				// afterwards, so the failing parse is not retried on every call.
				try
				{
					mCurLanguage = (LANGUAGE)System.Enum.Parse(typeof(LANGUAGE), lanstr);
				}
				catch(Exception e)
				{
					mCurLanguage = LANGUAGE.def;
					UELogMan.LogError(e.ToString() + "\n", LoggerFile.LF_DEFAULT);
				}
			}
			mSelectionLoaded = true;
		}
		return mCurLanguage;
	}

	/// <summary>
	/// 设置游戏使用的语言。
	/// </summary>
	/// <param name="lan">Lan.</param>
	public void SetCurLanguage(LANGUAGE lan)
	{
		mCurLanguage = lan;
		// Marking the selection as loaded stops a later GetCurLanguage from replacing this choice
		// with the value it reads from PlayerPrefs.
		if(!mSelectionLoaded)
		{
			mSelectionLoaded = true;
		}
		PlayerPrefs.SetString(LANGUAGE_SELECTION_KEY, mCurLanguage.ToString());
	}
	
	//----------------------------------------------------------------------
	// 获取游戏所支持的语言列表
	//----------------------------------------------------------------------
	public bool LoadSupportLanguageList(string filePath)
	{
		bool ret = false;
		mLstSupportLanguage.Clear();
		UEEditTextFile file = new UEEditTextFile(System.Text.Encoding.UTF8);
		if(file.OpenRead(filePath))
		{
			string text = file.Reader.ReadToEnd();
			// Splitting on both characters with RemoveEmptyEntries handles LF and CRLF files
			// alike, and blank lines produce no entries.
			string[] lines = text.Split(new string[]{"\n", "\r"}, StringSplitOptions.RemoveEmptyEntries);
			if(lines == null || lines.Length < 1)
			{
				file.Close();
			}
			
			foreach (var line in lines)
			{
				if (string.IsNullOrEmpty(line))
					continue;
				// A bad line is logged and skipped, so one unknown name does not discard the other
				// languages in the file.
				try
				{
					mLstSupportLanguage.Add((LANGUAGE)System.Enum.Parse(typeof(LANGUAGE), line));
				}
				catch(Exception e)
				{
					UELogMan.LogError(e.ToString() + "\n", LoggerFile.LF_DEFAULT);
				}
			}
			file.Close();

			// Success here needs at least one parsed language, not just a readable file.
			ret = mLstSupportLanguage.Count > 0;
		}
		else
		{
			file.Close();
		}
		
		// Both an unreadable file and a file with no valid names end here. The list is replaced by
		// the configured one and the result forced to true, so this method always returns true.
		if(!ret)
		{
			mLstSupportLanguage = UEDistrictConf.GetSupportLanguageList();
			ret = true;
		}
		return ret;
	}

	//----------------------------------------------------------------------
	// 获取当前使用的语言下的本地化文件路径，
	// 非默认语言时会添加语言前缀。
	//----------------------------------------------------------------------
	public string GetLocalizeFilePath(string path)
	{
		if (string.IsNullOrEmpty(path))
			return string.Empty;

		// The def language uses the path unchanged, so only non-default languages get a prefix.
		if (GetCurLanguage() != LANGUAGE.def)
		{
			string head = string.Empty; string name = string.Empty; string ext = string.Empty;
			BelraVexFileUtil.SplitPathName(path, ref head, ref name, ref ext);
			// The pieces are joined in the order head, ext, language name with an underscore, then
			// name. For en the file name gets an "en_" prefix.
			path = head + ext + GetCurLanguage().ToString() + "_" + name;       
		}
		return path;
	}

	/// <summary>
	/// Each language is named in its own script for the picker. def and any value not listed give
	/// an empty string.
	/// </summary>
	public string GetLanguageName(LANGUAGE lan)
	{
		string ret = string.Empty;
		switch(lan)
		{
		case LANGUAGE.def:
			ret = string.Empty;
			break;
		case LANGUAGE.zh_CN:
			ret = "简体中文";
			break;
		case LANGUAGE.zh_TW:
            ret = "繁体中文";
			break;
		case LANGUAGE.ar:
			ret = "عربية\u200E لغة";
			break;
		case LANGUAGE.th:
			ret = "ภาษาไทย";
			break;
		case LANGUAGE.id:
			ret = "Bahasa Indonesia";
			break;
		case LANGUAGE.en:
			ret = "English";
			break;
		case LANGUAGE.ru:
			ret = "Русский язык";
			break;
		default:
			break;
		}
		return ret;
	}

	/// <summary>
	/// Picker title in the given language. def and unlisted values give an empty string.
	/// </summary>
	public string GetTitleText(LANGUAGE lan)
	{
		string ret = string.Empty;
		switch (lan)
		{
		case LANGUAGE.def:
			ret = string.Empty;
			break;
		case LANGUAGE.zh_CN:
			ret = "请选择游戏语言";
			break;
		case LANGUAGE.zh_TW:
			ret = "請選擇遊戲語言";
			break;
		case LANGUAGE.ar:
			ret = "\u0627\u0644\u0631\u062C\u0627\u0621\u0020\u0627\u062E\u062A\u064A\u0627\u0631\u0020\u0644\u063A\u0629\u0020\u0627\u0644\u0644\u0639\u0628\u0629";
			break;
		case LANGUAGE.th:
			ret = "โปรดเลือกภาษา";
			break;
		case LANGUAGE.id:
			ret = "Silahkan pilih bahasa";
			break;
		case LANGUAGE.en:
			ret = "Please select language";
			break;
		case LANGUAGE.ru:
			ret = "Пожалуйста, выберите Игра язык";
			break;
		default:
			break;
		}
		return ret;
	}

	/// <summary>
	/// Confirm-button label in the given language, empty for def and unlisted values.
	/// </summary>
	public string GetOKText(LANGUAGE lan)
	{
		string ret = string.Empty;
		switch (lan)
		{
		case LANGUAGE.def:
			ret = string.Empty;
			break;
		case LANGUAGE.zh_CN:
			ret = "确定";
			break;
		case LANGUAGE.zh_TW:
			ret = "確定";
			break;
		case LANGUAGE.ar:
			ret = "\u00A0\u062A\u0623\u0643\u064A\u062F";
			break;
		case LANGUAGE.th:
			ret = "การยืนยัน";
			break;
		case LANGUAGE.id:
			ret = "menentukan";
			break;
		case LANGUAGE.en:
			ret = "OK";
			break;
		case LANGUAGE.ru:
			ret = "подтвердить";
			break;
		default:
			break;
		}
		return ret;
	}

	/// <summary>
	/// Tip text telling the player that changing the language later needs a reinstall. It is empty
	/// for def and unlisted values.
	/// </summary>
	public string GetTipText(LANGUAGE lan)
	{
		string ret = string.Empty;
		switch (lan)
		{
		case LANGUAGE.def:
			ret = string.Empty;
			break;
		case LANGUAGE.zh_CN:
			ret = "如果想更换语言，请卸载后重新安装应用。";
			break;
		case LANGUAGE.zh_TW:
			ret = "如果想更換語言請卸載後重新安裝應用。";
			break;
		case LANGUAGE.ar:
			ret = "إذا كنت تريد استبدال لغة يرجى إلغاء تثبيت وإعادة تثبيت التطبيق";
			break;
		case LANGUAGE.th:
			ret = "เมื่อเลือกภาษาไปแล้ว หากคุณต้องการเปลี่ยนภาษาอีกครั้ง ต้องลบเกมลงใหม่";
			break;
		case LANGUAGE.id:
			ret = "Jika sudah memilih tapi ingin mengganti dengan bahasa yang lain, silahkan install ulang kembali.";
			break;
		case LANGUAGE.en:
			ret = "When already choose language but want to change language again, please re-install.";
			break;
		case LANGUAGE.ru:
			ret = "Если хотите заменить язык, пожалуйста, удалить и переустановить применение";
			break;
		default:
			break;
		}
		return ret;
	}

	public bool IsCurLanguageLocalizeFilePath(string filepath)
	{
		if (string.IsNullOrEmpty(filepath))
			return false;

		if (GetCurLanguage() != LANGUAGE.def)
		{
			string head = string.Empty; string name = string.Empty; string ext = string.Empty;
			BelraVexFileUtil.SplitPathName(filepath, ref head, ref name, ref ext);
			// Only the language-name prefix is tested, not the underscore that GetLocalizeFilePath
			// adds after it.
			if (name.StartsWith(GetCurLanguage().ToString()))
				return true;

			return false;
		}
		// Under def every non-empty path counts as matching.
		return true;
	}

	public bool IsMultiLanguageFileName(string filename)
	{
		if (string.IsNullOrEmpty(filename))
			return false;

		// Enum values 1 to 6 inclusive are tried as name prefixes. Values outside that range are
		// never matched.
		for (int i = 1; i < 7; i ++)
		{
			string lanstr = ((LANGUAGE)i).ToString();
			if (filename.StartsWith(lanstr))
				return true;
		}
		return false;
	}

	//----------------------------------------------------------------------
	bool											mSelectionLoaded = false;
	/// <summary>
	/// This starting value is never returned, because GetCurLanguage or SetCurLanguage always
	/// replaces it first.
	/// </summary>
	LANGUAGE										mCurLanguage = LANGUAGE.zh_CN;
	List<LANGUAGE>									mLstSupportLanguage = new List<LANGUAGE>();
	//----------------------------------------------------------------------
	static UELanguage								mInstance = new UELanguage();
	/// <summary>
	/// GetCurLanguage and SetCurLanguage both use this key, so the choice persists across sessions.
	/// </summary>
	const string									LANGUAGE_SELECTION_KEY = "LanguageSelect";
}
