/// <summary>
/// Languages of the localized files; def is the default, whose files carry no prefix.
/// </summary>
public enum LANGUAGE
{
    def = 0,
    zh_CN,
    zh_TW,
    ar,
    th,
    id,
    en,
    ru,
}
