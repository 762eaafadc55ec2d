using System.Collections.Generic;

/// <summary>
/// A data view whose rows are column-name to text maps, read from the text asset
/// Resources/StringDataBaseView, one JSON array of objects.
/// </summary>
public class GoogleDataBaseDicString : GoogleDataBase<Dictionary<string, string>>
{
    public override string sheetName
    {
        get { return "StringDataBaseView"; }
    }
}
