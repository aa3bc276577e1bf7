/*
 * Runs a click-driven aiming sequence for a knife throw over a circular ground, and each frame
 * rebuilds two fan meshes that split that circle at g_Angle degrees. Update is a stage machine: in
 * stage 0 the mouse is projected onto the ground plane and a scroll pointer follows its angle.
 * Clicks then freeze an oscillating horizontal slider and then a vertical one, each nudging a
 * target point and tilting the knife. After a short wait the knife glides toward that point and is
 * put back. The stages share the slider direction, the target point and the timer, so the clicks
 * must come in this order.
 */
using UnityEngine;

[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
public class CreateCircleScript : MonoBehaviour 
{
	public GameObject g_Player1Ground;
	public GameObject g_Player2Ground;

	public GameObject g_GroundBorder1;
	public GameObject g_UVScrollingBorder;

	public GameObject g_BackgroundGround;
	public GameObject g_mouseThingy;

	public GameObject g_HorBackgroundSlider;
	public GameObject g_VerBackgroundSlider;

	public GameObject g_Knife;
	public GameObject g_HorFrontSlider;
	public GameObject g_VerFrontSlider;

	/// <summary>
	/// Start positions of the front sliders, captured in Start; each frame the slider offsets are
	/// applied from these along the sliders' own axes.
	/// </summary>
	private Vector3 g_HBasePos;
	private Vector3 g_VBasePos;

	/// <summary>
	/// Rotation the knife eases toward while it falls; Start sets it to identity.
	/// </summary>
	private Quaternion g_EndKnifeRot;
	private Quaternion g_BaseKnifeRot;
	private Vector3 g_BaseKnifePos;

	/// <summary>
	/// Scales the target shift; with the 2x multiplier used by the sliders, the target moves at
	/// most 2 world units on each axis.
	/// </summary>
	private float g_MaxThrowOffsetWorldPos;

	//Slider variables
	private float g_HSliderOffset;
	private float g_VSliderOffset;
	/// <summary>
	/// Either +1 or -1, flipped at each slider end and shared by both slider stages.
	/// </summary>
	private int g_SliderDirection;

	/// <summary>
	/// Size in degrees of player 1's share of the ground; stage 0 clamps it to 1..359.
	/// </summary>
	public int g_Angle;

	private float g_MouseRelativeAngle;


	/// <summary>
	/// Target point of the throw; the old copy holds the stage-0 position that the slider offsets
	/// are added to.
	/// </summary>
	private Vector3 g_MouseInWorldPosition;
	private Vector3 g_OldMouseInWorldPosition;

	/// <summary>
	/// Current stage, 0 to 5, of the sequence in Update.
	/// </summary>
	private int g_Stage;

	private float g_WaitTimer;

	//Falling knife.
	Quaternion g_KnifeInterfaceRot;
	Vector3 g_KnifeInterfacePos;


	private void Start () 
	{
		g_HBasePos = g_HorFrontSlider.transform.position;
		g_VBasePos = g_VerFrontSlider.transform.position;

		g_BaseKnifeRot = g_Knife.transform.localRotation;
		g_BaseKnifePos = g_Knife.transform.position;

		g_EndKnifeRot = Quaternion.identity;

		g_WaitTimer = 0.0f;
		g_Stage = 0;
		g_SliderDirection = 1;

		g_HSliderOffset = 0.0f;
		g_VSliderOffset = 0.0f;

		g_MaxThrowOffsetWorldPos = 1.0f;
	}


	private void Update()
	{
		// Each stage hands off to the next by setting g_Stage; stage 5 lasts one frame and loops
		// back to 0.
		switch(g_Stage)
		{
		case 0://Rotate slider to Angle
			// RotateUVScrollPointer runs first and may already set g_Stage to 1 on a click, but
			// the rest of this case still runs this frame, so the target is the mouse position
			// from the click frame.
			RotateUVScrollPointer();

			g_HorBackgroundSlider.renderer.enabled = false;
			g_VerBackgroundSlider.renderer.enabled = false;
			g_Knife.renderer.enabled = false;
			g_HorFrontSlider.renderer.enabled = false;
			g_VerFrontSlider.renderer.enabled = false;

			// GetMousePosition also moves g_mouseThingy, which GetMouseOnGroundAngle then reads,
			// so these calls must stay in this order; the raw angle is used by
			// RotateUVScrollPointer on the next frame.
			g_MouseInWorldPosition = GetMousePosition();
			g_OldMouseInWorldPosition = g_MouseInWorldPosition;
			g_MouseRelativeAngle = GetMouseOnGroundAngle();

			// Clamping to 1..359 keeps both ground fans non-empty, since player 2's fan covers 360
			// - g_Angle degrees.
			if(g_Angle < 1)
			{
				g_Angle = 1;
			}
			if(g_Angle > 359)
			{
				g_Angle = 359;
			}

			break;

		case 1://Controle horizontal slider.
			float maxOffset = 5f;
			float sliderSpeed = 8f;

			g_HorBackgroundSlider.renderer.enabled = true;
			g_Knife.renderer.enabled = true;
			g_HorFrontSlider.renderer.enabled = true;

			// The offset moves 8 units per second and bounces between -5 and 5, so a full sweep
			// takes 10 / 8 = 1.25 seconds.
			g_HSliderOffset += Time.deltaTime * g_SliderDirection * sliderSpeed;
			if(g_HSliderOffset > maxOffset)
			{
				g_HSliderOffset = maxOffset;
				g_SliderDirection *= -1;
			}
			if(g_HSliderOffset < -maxOffset)
			{
				g_HSliderOffset = -maxOffset;
				g_SliderDirection *= -1;
			}

			g_HorFrontSlider.transform.position = g_HBasePos + g_HorFrontSlider.transform.right * g_HSliderOffset;

			float throwAxesMultiplierKnife = 2f;
			// Tilts the knife about -X by twice the offset, up to 10 degrees either way.
			Quaternion knifeAxisRot3 = Quaternion.AngleAxis(g_HSliderOffset * throwAxesMultiplierKnife, new Vector3(-1,0,0));
			g_Knife.transform.localRotation = g_BaseKnifeRot * knifeAxisRot3;

			// Shifts the target along z by 2 * (offset / 5) * g_MaxThrowOffsetWorldPos: an offset
			// of -2.5 gives 2 * (-0.5) * 1 = -1 world unit.
			g_MouseInWorldPosition.z = g_OldMouseInWorldPosition.z + throwAxesMultiplierKnife * (g_HSliderOffset / maxOffset) * g_MaxThrowOffsetWorldPos;
			g_mouseThingy.transform.position = g_MouseInWorldPosition;

			// A click freezes g_HSliderOffset, which stage 2 keeps using for the knife tilt.
			if(Input.GetMouseButtonDown(0))
			{
				g_Stage = 2;
			}
			break;

		case 2://Control vertical slider.
			float maxOffset2 = 5.25f;
			float sliderSpeed2 = 8f;

			g_VerBackgroundSlider.renderer.enabled = true;
			g_VerFrontSlider.renderer.enabled = true;

			// g_SliderDirection carries over from stage 1, so this slider starts in whichever
			// direction the horizontal one last moved; it bounces between -5.25 and 5.25.
			g_VSliderOffset += Time.deltaTime * g_SliderDirection * sliderSpeed2;
			if(g_VSliderOffset > maxOffset2)
			{
				g_VSliderOffset = maxOffset2;
				g_SliderDirection *= -1;
			}
			if(g_VSliderOffset < -maxOffset2)
			{
				g_VSliderOffset = -maxOffset2;
				g_SliderDirection *= -1;
			}
			
			g_VerFrontSlider.transform.position = g_VBasePos + g_VerFrontSlider.transform.forward * g_VSliderOffset;

			g_Knife.transform.localRotation = g_BaseKnifeRot;

			//rotate around distance.
			float throwAxesMultiplierKnife1 = 2f;
			Quaternion knifeAxisRot = Quaternion.AngleAxis(g_HSliderOffset * throwAxesMultiplierKnife1, new Vector3(-1,0,0));

			//increase or decrease height.
			float throwAxesMultiplier2Knife = 2f;
			Quaternion knifeAxisRot2 = Quaternion.AngleAxis(g_VSliderOffset * throwAxesMultiplier2Knife, new Vector3(0,0,-1));

			// Combines the frozen horizontal tilt with a tilt of up to 10.5 degrees about -Z from
			// this slider.
			g_Knife.transform.localRotation = g_BaseKnifeRot * knifeAxisRot * knifeAxisRot2;

			// The x shift is negated: an offset of 5.25 moves the target by 2 * 1 * -1 = -2 world
			// units.
			g_MouseInWorldPosition.x = g_OldMouseInWorldPosition.x + throwAxesMultiplier2Knife * (g_VSliderOffset / maxOffset2) * -g_MaxThrowOffsetWorldPos;
			g_mouseThingy.transform.position = g_MouseInWorldPosition;

			if(Input.GetMouseButtonDown(0))
			{
				g_Stage = 3;
				// One second of pause before the knife moves, counted down in stage 3.
				g_WaitTimer = 1f;
			}
			break;
		case 3://Wait for a bit.
			g_WaitTimer -= Time.deltaTime;

			g_HorBackgroundSlider.renderer.enabled = false;
			g_VerBackgroundSlider.renderer.enabled = false;
			g_HorFrontSlider.renderer.enabled = false;
			g_VerFrontSlider.renderer.enabled = false;

			if(g_WaitTimer <= 0f)
			{
				g_Stage = 4;
				// Two seconds for the knife motion in stage 4.
				g_WaitTimer = 2f;
			}
			break;

		case 4://Knife fall motion.
			g_HorBackgroundSlider.renderer.enabled = false;
			g_VerBackgroundSlider.renderer.enabled = false;
			g_HorFrontSlider.renderer.enabled = false;
			g_VerFrontSlider.renderer.enabled = false;

			float knifeMovingSpeed = 5f;
			// A lerp factor of 5 * deltaTime closes a fixed share of the remaining gap each frame,
			// about 8 percent at 60 frames per second, so the knife eases toward the target rather
			// than arriving at a set time.
			g_Knife.transform.position = Vector3.Lerp(g_Knife.transform.position, g_MouseInWorldPosition, knifeMovingSpeed * Time.deltaTime);
			g_Knife.transform.rotation = Quaternion.Lerp(g_Knife.transform.localRotation, g_EndKnifeRot, knifeMovingSpeed * Time.deltaTime);

			g_WaitTimer -= Time.deltaTime;
			if(g_WaitTimer <= 0f)
			{
				g_Stage = 5;

			}
			break;
		case 5:
			g_Stage = 0;
			// Puts the knife back and returns to aiming; the slider offsets are not reset, so the
			// next round starts from their frozen values.
			g_Knife.transform.position = g_BaseKnifePos;
			g_Knife.transform.rotation = g_BaseKnifeRot;
			break;
		}



		//Apply upd stuff.
		DrawGround();
		DrawAreaEffects();
	}



	/// <summary>
	/// Turns the scroll pointer using last frame's raw mouse angle, measured against the slider's
	/// middle at g_Angle + 90 degrees, and moves on to stage 1 on a click.
	/// </summary>
	private void RotateUVScrollPointer()
	{
		//Slider axel.
		float axelWidth = 45;

		//start median of slider.
		float userStartAngle = g_Angle + 90;
		Quaternion slider1 = Quaternion.AngleAxis(userStartAngle, new Vector3(0,1,0));

		//where your mouse is at right now.
		Quaternion slider2 = Quaternion.AngleAxis(g_MouseRelativeAngle, new Vector3(0,1,0));

		//vector of slider 1.
		Vector3 slider1vector = slider1 * new Vector3(1, 0, 0);
		//vector of slider 2
		Vector3 slider2Forvector = slider2 * new Vector3(0, 0, 1);
		Vector3 slider2Rightvector = slider2 * new Vector3(1, 0, 0);

		//dot product angle of axes and current stick position.
		float forwardDotProduct = Vector3.Dot(slider1vector, slider2Forvector);
		float rightDotProduct = Vector3.Dot(slider1vector, slider2Rightvector);


		//rotation angle
		float rotationAngle = forwardDotProduct * 90;
		// rotationAngle lies within -90..90, so once it is scaled by 0.7 it reaches at most 63;
		// only a forward dot above about 0.71 (45 / 63) in size triggers a snap below.
		float xOffetMultiplier = 0.7f;

		//check if you are rotating.
		if(rightDotProduct > 0f)
		{
			// The angle snaps to userStartAngle - 45 or + 45 when the scaled angle passes 45;
			// otherwise g_MouseRelativeAngle keeps the raw mouse angle. Example: g_Angle 90 gives
			// a middle of 180 with edges at 135 and 225.
			if(rotationAngle * xOffetMultiplier < -axelWidth)
			{
				g_MouseRelativeAngle = userStartAngle - axelWidth;
			}
			if(rotationAngle * xOffetMultiplier > axelWidth)
			{
				g_MouseRelativeAngle = userStartAngle + axelWidth;
			}
		}
		else
		{
			// With the right dot not positive, the pointer always snaps to one edge, chosen by the
			// sign of the forward dot.
			if(rotationAngle < 0)
			{ 
				g_MouseRelativeAngle = userStartAngle - axelWidth;
			}
			else
			{
				g_MouseRelativeAngle = userStartAngle + axelWidth;
			}
		}




		//set your rotation scroll thingy.
		g_UVScrollingBorder.transform.localRotation = new Quaternion(0, 0, 0, 0);
		// Rotate is relative, so the rotation is cleared first; the result then depends only on
		// the angle and not on last frame's rotation.
		g_UVScrollingBorder.transform.Rotate( new Vector3(0, -g_MouseRelativeAngle, 0) );

		if(Input.GetMouseButtonDown(0))
		{
			g_Stage = 1;
		}
	}

	private float GetMouseOnGroundAngle()
	{
		// Direction from the mouse marker to the ground centre, flattened onto the XZ plane.
		Vector3 vectorMouseFromGround = g_BackgroundGround.transform.position - g_mouseThingy.transform.position;
		vectorMouseFromGround.y = 0;
		vectorMouseFromGround.Normalize();

		//Calculate mouse angle relative to center of a world.
		float angle = Mathf.Repeat((Mathf.Atan2(vectorMouseFromGround.z, vectorMouseFromGround.x) / Mathf.PI * 180) + 270, 360);
		// atan2 gives -180..180 degrees, which is shifted by 270 and wrapped to 0..360. A marker
		// on the +x side of the centre gives a direction along -x, atan2 gives 180, and 180 + 270
		// = 450 wraps to 90.
		return angle;

	}

	private Vector3 GetMousePosition()
	{
		Vector3 mousepos = Input.mousePosition;
		// Depth 1 gives a point one unit in front of the camera, used only for the direction of
		// the ray through the cursor.
		mousepos.z = 1.0f;

		Vector3 grondPos = g_BackgroundGround.transform.position;
		float planeDistance = grondPos.y;
		
		Vector3 worldMousePos = Camera.mainCamera.ScreenToWorldPoint(mousepos);
		
		Vector3 vectorMouse = (worldMousePos - Camera.main.transform.position).normalized;
		float intersectionDistance = planeDistance - Camera.main.transform.position.y;
		// Scaling the ray so its y part equals the drop from the camera to the ground lands it on
		// the plane at the ground's height. With the camera at y 10, the ground at y 0 and a
		// direction y of -0.5, the factor is -10 / -0.5 = 20; a horizontal ray divides by zero.
		vectorMouse *= intersectionDistance / vectorMouse.y;
		
		Vector3 interceptionPoint = vectorMouse + Camera.main.transform.position;

		// Moves the marker, which GetMouseOnGroundAngle and the slider stages rely on.
		g_mouseThingy.transform.position = interceptionPoint;

		return interceptionPoint;
	}



	private void DrawAreaEffects()
	{


	}

	private void DrawGround()
	{	
		// Unity does not free a replaced mesh on its own, so the old ones are destroyed. Player 1
		// gets g_Angle degrees and player 2 gets the remaining 360 - g_Angle, mirrored, so
		// together they cover the circle: g_Angle 90 gives fans of 90 and 270 degrees.
		Destroy(g_Player1Ground.GetComponent<MeshFilter>().mesh);
		Destroy(g_Player2Ground.GetComponent<MeshFilter>().mesh);
		g_Player1Ground.GetComponent<MeshFilter>().mesh = CreatePlaneMesh(g_Angle, 1.0f);
		g_Player2Ground.GetComponent<MeshFilter>().mesh = CreatePlaneMesh(360 - g_Angle, -1.0f);

		g_GroundBorder1.transform.localRotation = new Quaternion(0, 0, 0, 0);
		// Cleared first for the same reason as the pointer, so the border's turn of -(g_Angle +
		// 90) degrees is absolute.
		g_GroundBorder1.transform.Rotate( new Vector3(0, -g_Angle-90, 0) );
	}

	/// <summary>
	/// Builds a triangle fan: vertex 0 is the centre, and vertex k lies on the unit circle at k - 1
	/// degrees, scaled by this object's localScale. A negative a_CW mirrors the fan across the x
	/// axis and reverses the winding, so the faces still point the same way.
	/// </summary>
	private Mesh CreatePlaneMesh(int a_Degree, float a_CW)
	{
		Mesh mesh = new Mesh();

		int numVertices = a_Degree + 3;
		// Example: a_Degree 90 gives 93 vertices and 91 triangles, with triangle i using the
		// centre and vertices i + 1 and i.
		int numTriangles = numVertices - 2;


		Vector3[] vertices = new Vector3[numVertices];
		Vector2[] uvs = new Vector2[numVertices];
		Vector3[] normals = new Vector3[numVertices];
		Vector4[] tangents = new Vector4[numVertices];
		int[] triangles = new int[numTriangles * 3];

		//create the vertices
		vertices[0] = new Vector3(0,0,0);
		uvs[0] = new Vector3(0.5f, 0.5f);
		for(int i=1 ; i< numVertices ; i++)
		{
			float radAngle = (i - 1) * Mathf.Deg2Rad;
			vertices[i] = new Vector3(Mathf.Cos(radAngle), 0, Mathf.Sin(radAngle));
			
			//Apply scale.
			vertices[i].x *= transform.localScale.x;
			vertices[i].y *= transform.localScale.y;
			vertices[i].z *= transform.localScale.z;
			
			// UVs map the unit circle into the 0..1 square around 0.5, 0.5; the mirroring below
			// changes only positions, so both fans share one texture layout.
			uvs[i] = new Vector2((Mathf.Cos(radAngle) + 1) * 0.5f, (Mathf.Sin(radAngle) + 1) * 0.5f);
			vertices[i].z *= a_CW;
			
			normals[i] = new Vector3(0, 1, 0);
			tangents[i] = new Vector4(0, 1, 0, 0);
		}


		//create the triangles
		if(a_CW > 0)
		{
			for(int i=0 ; i < numTriangles ; i++)
			{
				triangles[i * 3] = 0;
				triangles[i * 3 + 1] = i +1;
				triangles[i * 3 + 2] = i;
			}
		}
		else
		{
			// The swapped order makes up for the mirroring, so player 2's fan faces the same side
			// as player 1's.
			for(int i=0 ; i < numTriangles ; i++)
			{
				triangles[i * 3] = 0;
				triangles[i * 3 + 1] = i;
				triangles[i * 3 + 2] = i +1;
			}
		}

		mesh.vertices = vertices;
		mesh.uv = uvs;
		mesh.triangles = triangles;

		mesh.normals = normals;
		mesh.tangents = tangents;
		return mesh;
	}
}
