/*
 * Works out which named area the character stands in from the trigger volumes it currently
 * overlaps. OnTriggerEnter and OnTriggerExit keep two parallel lists, one of collider objects and
 * one of their tags, and each list ends in a null slot. Update picks the first name in locations
 * that occurs in the hierarchy path of any overlapped collider. GetLocation reports that name,
 * with Jungle as the fallback. Other scripts query the same lists through CollisionWith,
 * CollisionWithTag and GameObjectPathContains.
 */
using UnityEngine;

public class CheckCollision : MonoBehaviour
{
	private CharacterControl CharacterControlScript;

	private GameObject[] colliderArray = new GameObject[1];
	private string[] tagArray = new string[1];
	private string location;
	/// <summary>
	/// Order sets priority: if the character overlaps both a Shed volume and a Jungle volume, Shed
	/// is chosen.
	/// </summary>
	string[] locations = {"Shed", "Cave", "Radio Station", "Lake", "Jungle", "Beach", "Ocean"};

	void Awake()
	{
		CharacterControlScript = GameObject.Find("Character").GetComponent<CharacterControl>();
	}

	void Update()
	{
		location = CheckArray(locations);
	}

	/// <summary>
	/// Radio Station reads as Jungle until the radio-station keycard raises the stage to 1.
	/// </summary>
	public string GetLocation()
	{
		if (location == null)
			return "Jungle";
		else if (CharacterControlScript.CheckStage() < 1 && location == "Radio Station")
			return "Jungle";
		else
			return location;
	}

	public string[] GetLocations()
	{
		return locations;
	}

	void OnTriggerEnter(Collider other)
	{
        AddToArray(other.gameObject, other.tag);
	}
	
	void OnTriggerExit(Collider other)
	{
        RemoveFromArray(other.gameObject, other.tag);
	}

	/// <summary>
	/// Appends without a duplicate check, so a collider that enters twice is listed twice.
	/// </summary>
	private void AddToArray(GameObject GO, string tag)
	{
		colliderArray[colliderArray.Length - 1] = GO;
		System.Array.Resize(ref colliderArray, colliderArray.Length + 1);

		tagArray[tagArray.Length - 1] = tag;
		System.Array.Resize(ref tagArray, tagArray.Length + 1);
	}

    /// <summary>
    /// Removes the first entry equal to GO and, separately, the first entry equal to tag. Each
    /// removal shifts later slots down and shrinks the list by one.
    /// </summary>
    public void RemoveFromArray(GameObject GO, string tag)
    {
		int i;
        if (CheckArray(GO) != -1)
        {
            i = CheckArray(GO);
			
			do
			{
				colliderArray[i] = colliderArray[i+1];
				i++;
			}
			while (i+1 < colliderArray.Length);
			
			System.Array.Resize(ref colliderArray, colliderArray.Length - 1);
        }
		
        if (CheckArray(tag) != -1)
        {
			i = CheckArray(tag);
			
			do
			{
				tagArray[i] = tagArray[i+1];
				i++;
			}
			while (i+1 < tagArray.Length);
			
			System.Array.Resize(ref tagArray, tagArray.Length - 1);
        }
    }

    private int CheckArray(GameObject GO)
    {
        if (colliderArray[0] != null)
        {
            for (int i = 0; i <= colliderArray.Length - 2; i++)
            {
                if (GO == colliderArray[i])
                {
                    return i;
                }
            }
        }

        return -1;
    }

    private int CheckArray(string tag)
    {
        if (tagArray[0] != null)
        {
            for (int i = 0; i <= tagArray.Length - 2; i++)
            {
                if (tag == tagArray[i])
                {
                    return i;
                }
            }
        }
		
		return -1;
	}

	private string CheckArray(string[] array)
	{
		foreach (string s in array)
		{
			if (CheckArrayLocation(s) != -1)
				return s;
		}

		return null;
	}

	private int CheckArrayPath(string path)
	{
		if (colliderArray[0] != null)
		{
			for (int i = 0; i <= colliderArray.Length - 2; i++)
			{
				if (GetGameObjectPath(colliderArray[i]).Contains(path))
				{
					return i;
				}
			}
		}
		
		return -1;
	}

	/// <summary>
	/// Matches a location as a substring of the full path, but skips any path that also contains
	/// Outside. A collider whose path holds both Shed and Outside therefore does not count as the
	/// Shed.
	/// </summary>
	private int CheckArrayLocation(string location)
	{
		if (colliderArray[0] != null)
		{
			for (int i = 0; i <= colliderArray.Length - 2; i++)
			{
				if (GetGameObjectPath(colliderArray[i]).Contains(location) && !GetGameObjectPath(colliderArray[i]).Contains("Outside"))
				{
					return i;
				}
			}
		}
		
		return -1;
	}

    private void ClearArray()
    {
        System.Array.Resize(ref colliderArray, 1);
        colliderArray[0] = null;

        System.Array.Resize(ref tagArray, 1);
        tagArray[0] = null;
    }

	public bool CollisionWith(GameObject obj)
	{
		return CollisionWith(GetGameObjectPath(obj));
	}

	/// <summary>
	/// True when any overlapped collider's path contains obj as a substring. The GameObject
	/// overload passes its full path, so colliders on its children match too.
	/// </summary>
	public bool CollisionWith(string obj)
	{
		if (CheckArrayPath(obj) == -1)
			return false;
		else
			return true;
	}

	/// <summary>
	/// Builds the path from the root down. For example, Door under Shed under World gives
	/// /World/Shed/Door.
	/// </summary>
	private string GetGameObjectPath(GameObject obj)
	{
		string path = "/"+obj.name;
		
		while (obj.transform.parent != null)
		{
			obj = obj.transform.parent.gameObject;
			path = "/"+obj.name+path;
		}

		return path;
	}

	/// <summary>
	/// Checks ancestors only, by exact name. The name of obj itself is not compared.
	/// </summary>
	public bool GameObjectPathContains(GameObject obj, string name)
	{
		while (obj.transform.parent != null)
		{
			if (obj.transform.parent.name == name)
				return true;

			obj = obj.transform.parent.gameObject;
		}
		
		return false;
	}

    public bool CollisionWithTag(string obj)
    {
        if (CheckArray(obj) == -1)
            return false;
        else
            return true;
    }

    /// <summary>
    /// Checks collider paths rather than the tag list, and returns the first array entry found or
    /// null.
    /// </summary>
    public string CollisionWithTag(string[] objArray)
    {
        foreach (string obj in objArray)
        {
       		if (CheckArrayPath(obj) != -1)
	            return obj;
        }

		return null;
	}
}
