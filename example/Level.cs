// The story level scene, built as the game's Inspector sets it up.
public partial class Host
{
    void BuildLevel()
    {
    }
}
