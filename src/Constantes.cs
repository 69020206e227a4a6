/// <summary>
/// States of the touch pads and buttons, and the aircraft's stopped status.
/// </summary>
public static class Constantes {
	public const int INACTIF = 0,
					 ENTREE = 1,
					 TRANSITION = 2,
					 SORTIE = 3;

	public const AircraftPhysics.StatusEnum STOP = AircraftPhysics.StatusEnum.Stop;
}
