/// <summary>
/// Board base holding Height and Length, with an empty Generate that subclasses override to build
/// the board.
/// </summary>
public class BoardScript : PauseObjScript {
	public float Height { get; set; } = 0;
    public float Length { get; set; } = 0;


    public virtual void Generate(int boardLength, int boardHeight)
    {

    }

    protected override void NotPausedUpdate()
    {
        
    }
}
