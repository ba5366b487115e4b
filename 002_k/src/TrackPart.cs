/// <summary>
/// Every part of a track. A name doubles as the prefab name under "Prefabs/Track/". Values are
/// saved by number, so add new parts only at the end.
/// </summary>
public enum TrackPart {
	/// <summary>
	/// No member has an explicit value, so each takes its place in the list, counting from 0.
	/// BasicDesert is 0, CheckPoint is 7 and Finish is 8. Inserting or moving a member shifts every
	/// later number, and a saved number would then name another part.
	/// </summary>
	BasicDesert, Ramp, MetalRail, MetalMindGap, Bumpy, Dive, Entry, CheckPoint, Finish,
	HandMadeChickenTemple, HandMadeBuneRamp, HandMadeWallRamp, HandMadeDogCave, HandMadeCanuckCave,
	HandMadeChemicalSand, HandMadePoffertjesTemple, HandMadeFourtyFive, HandMadeSandBite, HandMadeKopKip,
	HandMadeTheTower, HandMadeUnderMine, HandMadeDimmu, HandMadeZoofer, HandMadeLumberMill,
	HandMadeKillingRoad, HandMadeSnakeWay, HandMadeMoreMetal, HandMadeCarnivalCreation, HandMadeSandBurger,
	HandMadeKoekoek, HandMadeCaveKing, HandMadeCatHills, HandMadeLoop, HandMadeLoopz,
	/// <summary>
	/// IceHandMadeHond comes after the 34 members above it, so it is 34. A renamed member keeps its
	/// number but must still match its prefab's name.
	/// </summary>
	IceHandMadeHond, IceHandMadePoppop, IceHandMadeSDoekoes, IceHandMadeSkotoe, IceHandMadeSLolly,
	IceHandMadeSOdyssey, IceHandMadeTempuru, IceHandMadeDownz, IceHandMadeDerpz, IceHandMadeSCaves,
	IceHandMadeCorner, IceHandMadeCoaster, IceHandMadeKoekoek, IceHandMadeKrakaka, IceHandMadePaprika,
	JungleHandMadeZulu, JungleHandMadeZaka, JungleHandMadeBoko, JungleHandMadeHaram, JungleHandMadePool,
	JungleHandMadeCaves, JungleHandMadeRuins, JungleHandMadeZaku, JungleHandMadeTemple, JungleHandMadeTower,
	JungleHandMadeCastle, JungleHandMadeRampu, JungleHandMadeBerg, JungleHandMadeVine, FireHandMadeBasic,
	FireHandMadeLavaFields, FireHandMadeLavaPool, FireHandMadeLavaRamps, FireHandMadeLavaLoopz, FireHandMadeLavaBreak,
	FireHandMadeLavaSplit, FireHandMadeLavaWall, FireHandMadeLavaHeet, FireHandMadeLavaDown, FireHandMadeLavaBoko,
	/// <summary>
	/// A new part goes after FireHandMadeLavaJourney.
	/// </summary>
	FireHandMadeLavaRampJump, FireHandMadeLavaJourney
}
