/*
 * Builds a board of variable length and height at run time. Generate shifts the fixed base pieces
 * left by the total width of the length extenders. It then spawns that many extender copies,
 * stepping outward from the tip, and chains each one to the previous piece by a hinge and to the
 * length base by a spring. Height extenders are stacked downward from the height base, and the
 * foundation goes under the last one. Finally, Height and Length are set to the board's world
 * extent.
 */
using UnityEngine;

public class LongBoardScript : BoardScript {

	public GameObject BoardTip;
	public GameObject BoardTipExtension;
	public GameObject BoardTipObject;
	
	public GameObject BoardLengthExtenderPrefab;
	public GameObject BoardLengthBase;

	public GameObject BoardHeightExtenderPrefab;
	public GameObject BoardHeightBase;
	public GameObject BoardHeightFoundation;

	void Awake() { Initialize( new System.Type[0] ); }

	protected override void NotPausedUpdate() { }

	/// <summary>
	/// Converts the sprite's texture size from pixels to world units at 100 pixels per unit, scaled
	/// by the transform's local scale.
	/// </summary>
	private Vector2 GetSize(SpriteRenderer spriteRenderer) {
		return new Vector2( spriteRenderer.sprite.texture.width * spriteRenderer.transform.localScale.x, 
							spriteRenderer.sprite.texture.height * spriteRenderer.transform.localScale.y ) / 100;
	}
	
	public override void Generate(int boardLength, int boardHeight)
	{
		Height = boardHeight;
        Length = boardLength;
		Vector2 difference = -new Vector2( GetSize( BoardLengthExtenderPrefab.GetComponent<SpriteRenderer>() ).x * Length, 0 ) - 
							 new Vector2( 0, GetSize( BoardHeightExtenderPrefab.GetComponent<SpriteRenderer>() ).y * Height );
        
		// Default position of the board
		Vector3 position = BoardTipExtension.transform.position;


		BoardLengthBase.transform.position += new Vector3( difference.x, 0, 0 );
		BoardHeightBase.transform.position += new Vector3( difference.x, 0, 0);

		GameObject previous = BoardTipObject;
		
		// Divided by the base's x scale so that the base's shifted world distance is expressed in
		// the base's local units.
		previous.GetComponent<SpringJoint2D>().connectedAnchor = new Vector2( -BoardLengthBase.transform.position.x / BoardLengthBase.GetComponent<SpriteRenderer>().transform.localScale.x, 0 );
		

		for(int i = 1; i <= boardLength; ++i) {
			GameObject newExtender = GameObject.Instantiate(BoardLengthExtenderPrefab);
			newExtender.transform.SetParent(transform);
			
			position -= new Vector3( GetSize( BoardLengthExtenderPrefab.GetComponent<SpriteRenderer>() ).x, 0, 0 );
			newExtender.transform.position = position;

			// Joint everyting is being connected to
			previous.GetComponent<HingeJoint2D>().connectedBody = newExtender.GetComponent<Rigidbody2D>();

			newExtender.GetComponent<SpringJoint2D>().connectedBody = BoardLengthBase.GetComponent<Rigidbody2D>();
			
			newExtender.GetComponent<SpringJoint2D>().anchor = new Vector2( newExtender.GetComponent<SpriteRenderer>().sprite.texture.width / 100f, 0 );
			// The offset counts down from the tip: with boardLength 3, extenders 1, 2 and 3 anchor
			// at the base's width plus 3, 2 and 1 scaled extender widths.
			newExtender.GetComponent<SpringJoint2D>().connectedAnchor = new Vector2( BoardLengthBase.GetComponent<SpriteRenderer>().sprite.texture.width / 100f +
																					newExtender.GetComponent<SpriteRenderer>().sprite.texture.width * 
																					newExtender.transform.localScale.x / 100 / BoardLengthBase.transform.localScale.x * 
																					(boardLength + 1 - i), 0 );

			// Frequencies compound along the chain: a tip frequency f gives f*1.2, f*1.44 and
			// f*1.728 for three extenders.
			newExtender.GetComponent<SpringJoint2D>().frequency = previous.GetComponent<SpringJoint2D>().frequency * 1.2f;
			
			previous = newExtender;
		}

		position = BoardHeightBase.transform.position;

		for(int i = 1; i <= boardHeight; ++i) {
			
			GameObject newExtender = GameObject.Instantiate(BoardHeightExtenderPrefab);
			newExtender.transform.SetParent(transform);
			
			position -= new Vector3( 0, GetSize( BoardHeightExtenderPrefab.GetComponent<SpriteRenderer>() ).y, 0 );
			newExtender.transform.position = position;

		}

		// With boardHeight 0 the loop above is skipped, so the foundation sits at the height
		// base's own position.
		BoardHeightFoundation.transform.position = position;

		// Overwrites the counts passed in with world distances, so this must come after every move
		// above.
		this.Height = -BoardHeightFoundation.transform.position.y;
        this.Length = -BoardLengthBase.transform.position.x;
	}
}
