using UnityEngine;

/// <summary>
/// Back button of the menu, on "Retourbt": Menu keeps it hidden.
/// </summary>
public class RetourButton : MonoBehaviour
{
	public bool showButton = false;
}
