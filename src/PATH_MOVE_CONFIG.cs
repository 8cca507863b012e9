using System.IO;

/// <summary>
/// Template record; load_data reads the fields in the order they are declared, arrays with
/// their length first.
/// </summary>
public class PATH_MOVE_CONFIG : DATA_CONFIG
{
}
