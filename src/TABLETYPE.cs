/// <summary>
/// Teen Patti table kinds. The names are the "type" values the table server receives, so they
/// must not be renamed. normal is the default (0). The single variations come next; the last two,
/// classic and variations, are the lobby's two play modes, which the variation drop-down
/// (DropDownTest) leaves out.
/// </summary>
public enum TABLETYPE
{
    normal,
    royal,
    muflis,
    lowest_joker,
    highest_joker,
    hukam,
    faceoff,
    privatetable,
    ak47,
    joker,
    classic,
    variations
}
