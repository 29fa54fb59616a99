using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Empty component; it adds no behaviour.
/// </summary>
public class ListInformationPanel : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}
}
