/*
 * Counts platform hits during an attempt and rates them with stars; with _min 2 and _mid 5, 0 to 2
 * hits give three stars, 3 to 5 give two, and 6 or more give one.
 */
using UnityEngine;

public class StarCounter : MonoBehaviour
{
	[SerializeField]
	private int _min;
	[SerializeField]
	private int _mid;
	private int _platformNo;
	private void OnEnable()
	{
		// The count restarts on enable and on level restart.
		_platformNo = 0;
	}

	public void ResetCount()
	{
		_platformNo = 0;
	}

	public void PlatformCol()
	{
		_platformNo += 1;
	}

	public int StarsNo()
	{
		int stars = 0;
		if (_platformNo > _mid)
			stars = 1;
		else if (_platformNo > _min)
			stars = 2;
		else if (_platformNo <= _min)
			stars = 3;

		return stars;
	}
}
