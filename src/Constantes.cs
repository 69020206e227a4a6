/// <summary>
/// States of the touch pads and buttons, and STOP: the aircraft's status on the ground, where the
/// keyboard gives reverse.
/// </summary>
public static class Constantes {
	public const int INACTIF = 0,
					 ENTREE = 1,
					 TRANSITION = 2,
					 SORTIE = 3;

	public const AircraftPhysics.StatusEnum STOP = AircraftPhysics.StatusEnum.Ground;
}
