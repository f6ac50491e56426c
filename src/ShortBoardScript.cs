/*
 * Builds a board of variable length at run time. Generate moves the length base and the platform
 * left by the total extender width. It then spawns the extenders outward from the tip, using the
 * same hinge-and-spring chain as LongBoardScript. It stores the base's final world position as
 * Height and Length.
 */
using UnityEngine;

public class ShortBoardScript : BoardScript {
	public GameObject BoardTip;
	public GameObject BoardTipExtension;
	public GameObject BoardTipObject;
	public GameObject BoardPlatform;

	public GameObject BoardLengthExtenderPrefab;
	public GameObject BoardLengthBase;

	void Awake() { Initialize( new System.Type[0] ); }

	protected override void NotPausedUpdate() { }


	/// <summary>
	/// Unlike the long board's version, both components start from the texture width, scaled per
	/// axis and divided by 100.
	/// </summary>
	private Vector2 GetSize(SpriteRenderer spriteRenderer) {
		return spriteRenderer.sprite.texture.width * new Vector2(spriteRenderer.transform.localScale.x, spriteRenderer.transform.localScale.y) / 100;
	}
	
	public override void Generate(int boardLength, int boardHeight)
	{
		Vector2 difference = new Vector2( -GetSize( BoardLengthExtenderPrefab.GetComponent<SpriteRenderer>() ).x * boardLength, 0 );
		// Default position of the board
		BoardTip.transform.position += new Vector3( 0, difference.y, 0 );
		BoardTipExtension.transform.position += new Vector3(0, difference.y, 0);
		
		Vector3 position = BoardTipExtension.transform.position;

		// The base must move first, because the tip's connected anchor below is computed from the
		// base's new x.
		BoardLengthBase.transform.position += new Vector3( difference.x, difference.y, 0 );
		BoardPlatform.transform.position += new Vector3( difference.x, difference.y, 0 );

		GameObject previous = BoardTipObject;
		
		previous.GetComponent<SpringJoint2D>().connectedAnchor = new Vector2( -BoardLengthBase.transform.position.x / BoardLengthBase.GetComponent<SpriteRenderer>().transform.localScale.x, 0 );
		

		for(int i = 1; i <= boardLength; ++i) {
			// Each new extender steps one width further left of BoardTipExtension, so extender i
			// ends up i widths from it; with boardLength 0 the loop is skipped and the tip's hinge
			// keeps whatever body it already had.
			GameObject newExtender = GameObject.Instantiate(BoardLengthExtenderPrefab);
			newExtender.transform.SetParent(transform);
			
			position -= new Vector3( GetSize( BoardLengthExtenderPrefab.GetComponent<SpriteRenderer>() ).x, 0, 0 );
			newExtender.transform.position = position;

			// Joint everyting is being connected to
			previous.GetComponent<HingeJoint2D>().connectedBody = newExtender.GetComponent<Rigidbody2D>();

			newExtender.GetComponent<SpringJoint2D>().connectedBody = BoardLengthBase.GetComponent<Rigidbody2D>();
			
			newExtender.GetComponent<SpringJoint2D>().anchor = new Vector2( newExtender.GetComponent<SpriteRenderer>().sprite.texture.width / 100f, 0 );
			// The offset counts down from the tip, so with boardLength 2 the first extender gets
			// two scaled extender widths past the base's width and the second gets one.
			newExtender.GetComponent<SpringJoint2D>().connectedAnchor = new Vector2( BoardLengthBase.GetComponent<SpriteRenderer>().sprite.texture.width / 100f +
																					newExtender.GetComponent<SpriteRenderer>().sprite.texture.width * 
																					newExtender.transform.localScale.x / 100 / BoardLengthBase.transform.localScale.x * 
																					(boardLength + 1 - i), 0 );

			// Each spring's frequency is 1.2 times that of the piece before it, compounding from
			// the tip's frequency.
			newExtender.GetComponent<SpringJoint2D>().frequency = previous.GetComponent<SpringJoint2D>().frequency * 1.2f;
			
			previous = newExtender;
		}

		// Both values come from the base's world position after the shift, not from the arguments.
		Height = -BoardLengthBase.transform.position.y;
        Length = -BoardLengthBase.transform.position.x;

		
	} 
}
