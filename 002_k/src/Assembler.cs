/*
 * Builds a car body from interchangeable rear, middle and front part objects plus two wheels, and
 * lines them up through their Connectable anchors. SetPart creates a replacement through a
 * caller-supplied factory, destroys the object it replaces, optionally fills the new part's
 * decoration slots, then calls Reassemble and repaints with the stored paint id. Reassemble keeps
 * the middle part at the origin and places the rear and front parts, the driver, decorations and
 * wheel joints from its anchors. Randomize sends random part and paint choices down the same path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Assembler : MonoBehaviour
{
    /// <summary>
    /// Randomize picks one of these ids uniformly, and SprayPaintId resolves each through
    /// Unlocked.UnlockedPartForId to load its material.
    /// </summary>
    private static string[] aiPaintsAllowed = new [] {
        "Paint.BlackaStreet",
        "Paint.BlueOcean",
        "Paint.BlueSky",
        "Paint.FerrariRed",
        "Paint.GoldenBoy",
        "Paint.GoopGreen",
        "Paint.GreenJonko",
        "Paint.GreyAlum",
        "Paint.OrangePride",
        "Paint.PurpleDream",
        "Paint.UnicornPink",
        "Paint.WhitePimpz"
    };

    public CarControl car;
    public Transform wheelsParent;

    public GameObject rearPart;
    public GameObject middlePart;
    public GameObject frontPart;

    public GameObject frontWheel;
    public GameObject rearWheel;

    /// <summary>
    /// Holds the last id given to SprayPaintId, which SetPart reapplies so that newly created parts
    /// get the same material.
    /// </summary>
    private string currentPaintId;

    private Connectable previousCarConnectable;

    private void Start()
    {
        // Looks the car up among the parents, which replaces any value assigned in the inspector.
        car = GetComponentInParent<CarControl>();
    }

    /// <summary>
    /// The middle loop must run first: it sets the rear and front offsets that the wheel joint
    /// anchors later add.
    /// </summary>
    private void Reassemble()
    {
        middlePart.transform.localPosition = Vector2.zero;

        var driverSeatExists = false;

        foreach (var c in middlePart.GetComponents<Connectable>())
        {
            switch (c.type)
            {
                case ConnectableType.LeftChassis:
                    var leftC = GetConnectableOfType(c.type, rearPart);
                    // Offsets the rear part so that its anchor lands on the middle's anchor. For
                    // example, middle anchor (-1, 0) minus rear anchor (0.5, 0) puts the rear at
                    // (-1.5, 0), and its anchor then sits at (-1, 0).
                    rearPart.transform.localPosition = (c.anchor - leftC.anchor);
                    break;
                case ConnectableType.RightChassis:
                    var connectable = GetConnectableOfType(c.type, frontPart);
                    frontPart.transform.localPosition = (c.anchor - connectable.anchor);
                    break;
                case ConnectableType.Wheel:
                    break;
                case ConnectableType.Decoration:
                    // Re-attaches whatever connectedTo references. ConnectConnectable does nothing
                    // when it is null.
                    ConnectConnectable(c.connectedTo, c);
                    break;
                case ConnectableType.DriverSeat:
                    driverSeatExists = true;
                    car.driver.transform.localPosition = c.anchor;
                    break;
            }
        }

        // With no seat on the new middle part, the driver returns to the origin instead of keeping
        // an earlier seat position.
        if(!driverSeatExists)
        {
            car.driver.transform.localPosition = Vector2.zero;
        }

        foreach (var c in rearPart.GetComponents<Connectable>())
        {
            switch (c.type)
            {
                case ConnectableType.LeftChassis:
                    break;
                case ConnectableType.RightChassis:
                    break;
                case ConnectableType.Wheel:
                    // The anchor is the wheel point plus the rear offset from the first loop. For
                    // example, offset (-1.5, 0) and anchor (0.2, -0.3) give (-1.3, -0.3), and the
                    // wheel object moves there too.
                    car.backWheelJoint.anchor = c.anchor + (Vector2)rearPart.transform.localPosition;

                    rearWheel.transform.localPosition = car.backWheelJoint.anchor;

                    car.SetRearWheel(rearWheel);
                    break;
                case ConnectableType.Decoration:
                    ConnectConnectable(c.connectedTo, c);
                    break;
            }
        }

        foreach (var c in frontPart.GetComponents<Connectable>())
        {
            switch (c.type)
            {
                case ConnectableType.LeftChassis:
                    break;
                case ConnectableType.RightChassis:
                    break;
                case ConnectableType.Wheel:
                    car.frontWheelJoint.anchor = c.anchor + (Vector2)frontPart.transform.localPosition;

                    frontWheel.transform.localPosition = car.frontWheelJoint.anchor;

                    car.SetFrontWheel(frontWheel);
                    break;
                case ConnectableType.Decoration:
                    ConnectConnectable(c.connectedTo, c);
                    break;
            }
        }
    }

    /// <summary>
    /// SetPart calls this twice for wheels, so each call should return a new instance.
    /// </summary>
    public delegate GameObject PartGenerateBlock();

    /// <summary>
    /// Draws back, front, middle, paint and wheel in that order from the given generator, so the
    /// same seed gives the same choices. Random decorations come from UnityEngine.Random inside
    /// SetPart instead. The paint is set first only to store its id, since each SetPart repaints.
    /// </summary>
    public void Randomize(System.Random random, bool sort)
    {
        var randomBack = random.Next(0, Parts.Back.AllUnlockables.Length);
        var randomFront = random.Next(0, Parts.Front.AllUnlockables.Length);
        var randomMiddle = random.Next(0, Parts.Middle.AllUnlockables.Length);

        SprayPaintId(aiPaintsAllowed[random.Next(0, aiPaintsAllowed.Length)]);
        SetPart(PartType.Back  , () => GameObject.Instantiate(Resources.Load<GameObject>(Parts.Back.AllUnlockables[randomBack].prefabPath)), true);
        SetPart(PartType.Front , () => GameObject.Instantiate(Resources.Load<GameObject>(Parts.Front.AllUnlockables[randomFront].prefabPath)), true);
        SetPart(PartType.Middle, () => GameObject.Instantiate(Resources.Load<GameObject>(Parts.Middle.AllUnlockables[randomMiddle].prefabPath)), true);

        var randomWheel = random.Next(0, Parts.Wheel.AllUnlockables.Length);
        SetPart(PartType.Wheel , () => GameObject.Instantiate(Resources.Load<GameObject>(Parts.Wheel.AllUnlockables[randomWheel].prefabPath)), true);

        if (sort)
        {
            car.Sort();
        }
    }

	/// <summary>
	/// Stores the id, loads the material from the paint part's imagePath, and assigns it to the
	/// three body renderers and every sprite renderer under both wheels. The wheel roots' own
	/// renderers were already removed by SetPart.
	/// </summary>
	public void SprayPaintId(string id)
	{
		currentPaintId = id;

		Material paint = Resources.Load<Material>(Unlocked.UnlockedPartForId(PartType.Paint, currentPaintId).partData.imagePath);

		rearPart.GetComponent<SpriteRenderer>().sharedMaterial = paint;
		middlePart.GetComponent<SpriteRenderer>().sharedMaterial = paint;
		frontPart.GetComponent<SpriteRenderer>().sharedMaterial = paint;

		SpriteRenderer[] frontWheelSpriteRenderers = frontWheel.GetComponentsInChildren<SpriteRenderer>();
		foreach (var f in frontWheelSpriteRenderers)
		{
			f.sharedMaterial = paint;
		}

		SpriteRenderer[] rearWheelSpriteRenderers = rearWheel.GetComponentsInChildren<SpriteRenderer>();
		foreach (var r in rearWheelSpriteRenderers)
		{
			r.sharedMaterial = paint;
		}
	}

    /// <summary>
    /// Any type outside the body sections and Wheel creates nothing but still reassembles and
    /// repaints.
    /// </summary>
    public void SetPart(PartType type, PartGenerateBlock block, bool fillConnectablesRandom = false, PartPathData decoration = null)
    {
        if (type == PartType.Back || type == PartType.Middle || type == PartType.Front)
        {
            var g = block();

            // For example, "Tank(Clone)" set as Back becomes "Tank Back".
            g.name = g.name.Replace("(Clone)", " " + type);

            g.transform.SetParent(this.transform);
            g.transform.localRotation = Quaternion.identity;

            switch (type)
            {
                case PartType.Back:
                    GameObject.DestroyImmediate(rearPart);
                    rearPart = g;
                    break;
                case PartType.Middle:
                    GameObject.DestroyImmediate(middlePart);
                    middlePart = g;
                    break;
                case PartType.Front:
                    GameObject.DestroyImmediate(frontPart);
                    frontPart = g;
                    break;
            }

            var decorations = GetConnectablesOfType(ConnectableType.Decoration, g);

            // Random filling takes precedence over a given decoration. With neither, the slots
            // stay empty.
            if (fillConnectablesRandom || decoration != null)
            {
                foreach (var c in decorations)
                {
                    if (fillConnectablesRandom)
                    {
                        var decorationObject = GameObject.Instantiate(Resources.Load<GameObject>(Parts.Decoration.All[UnityEngine.Random.Range(0, Parts.Decoration.All.Length)].prefabPath));
                        ConnectConnectable(decorationObject.GetComponent<Connectable>(), c);
                    }
                    else
                    {
                        var decorationObject =  GameObject.Instantiate(Resources.Load<GameObject>(decoration.prefabPath));
                        ConnectConnectable(decorationObject.GetComponent<Connectable>(), c);
                    }
                }
            }
        }

        // Both old wheels are destroyed, then the factory is called once per wheel. Each new wheel
        // loses its root sprite renderer and keeps its local transform under wheelsParent.
        if (type == PartType.Wheel)
        {
            GameObject.DestroyImmediate(rearWheel);
            GameObject.DestroyImmediate(frontWheel);

            var rw = block();
            GameObject.DestroyImmediate(rw.GetComponent<SpriteRenderer>());
            rw.transform.SetParent(wheelsParent, false);
            rearWheel = rw;

            var fw = block();
            GameObject.DestroyImmediate(fw.GetComponent<SpriteRenderer>());
            fw.transform.SetParent(wheelsParent, false);
            frontWheel = fw;
        }

        Reassemble();

        SprayPaintId(currentPaintId);
    }

    /// <summary>
    /// Parents the object under the slot and offsets it so that its own anchor meets the slot's
    /// anchor. For example, slot (0, 1) and decoration anchor (0, -0.2) give (0, 1.2). A null on
    /// either side does nothing.
    /// </summary>
    void ConnectConnectable(Connectable connectable, Connectable carConnectable)
    {
        if (connectable == null || carConnectable == null)
        {
            return;
        }

        connectable.transform.SetParent(carConnectable.transform);
        connectable.transform.localPosition = carConnectable.anchor - connectable.anchor;
        connectable.transform.localRotation = Quaternion.identity;
    }

    /// <summary>
    /// Returns the first match in component order, or null when there is none.
    /// </summary>
    Connectable GetConnectableOfType(ConnectableType type, GameObject go)
    {
        var cs = go.GetComponents<Connectable>();

        foreach (var c in cs)
        {
            if (c.type == type)
            {
                return c;
            }
        }

        return null;
    }

    /// <summary>
    /// Returns every match, or an empty array when there is none.
    /// </summary>
    Connectable[] GetConnectablesOfType(ConnectableType type, GameObject go)
    {
        var cs = go.GetComponents<Connectable>();
        var l = new List<Connectable>();

        foreach (var c in cs)
        {
            if (c.type == type)
            {
                l.Add(c);
            }
        }

        return l.ToArray();
    }
}
