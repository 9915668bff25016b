/*
 * Lets the player use nearby objects by pressing E. Trigger volumes whose names appear in
 * interactions are kept in objectArray, a list ending in a null slot. E takes the oldest entry out
 * and, unless it is SoundLog, removes its name from interactions so that object cannot be added
 * again. For SoundLog it sets a flag that the next OnTriggerStay with that object turns into a
 * PlayLogFile call.
 */
using UnityEngine;

public class InteractionController : MonoBehaviour
{
	string[] objectArray = new string[1];
    /// <summary>
    /// Names still available for use, followed by a null end slot that RemoveFromInteractions
    /// shifts down as names are removed.
    /// </summary>
    string[] interactions = new string[6]{"Body", "StationRadio", "Table", "SoundLog", "Beer", null};

	bool deleteSoundLog;
	SoundLogScript logscript;

	void Update ()
	{
		if (Input.GetKeyDown("e") && CanInteract())
		{
			print("Interacted with: "+GetInteraction());
        }
    }

	private void OnTriggerEnter(Collider other)
	{
		if (CheckInteractions(other.name))
            AddToArray(other.name);
	}

	private void OnTriggerExit(Collider other)
	{
		if (CheckInteractions(other.name))
			RemoveFromArray(other.name);
	}

	/// <summary>
	/// Runs for each collider inside the trigger on every physics step, so the flag is cleared
	/// right after the log starts and it starts only once.
	/// </summary>
	private void OnTriggerStay(Collider other)
	{
		if (other.name == "SoundLog" && deleteSoundLog)
		{
			logscript = other.gameObject.GetComponent<SoundLogScript>();
			logscript.PlayLogFile();

			deleteSoundLog = false;
		}
	}

    private void AddToArray(string obj)
    {
        if (CheckArray(objectArray, obj) == -1)
        {
            objectArray[objectArray.Length - 1] = obj;
            System.Array.Resize(ref objectArray, objectArray.Length + 1);
        }
    }

    /// <summary>
    /// Moves the last filled entry into the freed slot instead of shifting, so order is not kept.
    /// For example, {Body, Table, null} with Body removed ends as {Table, null}.
    /// </summary>
    private void RemoveFromArray(string obj)
    {
        if (CheckArray(objectArray, obj) != -1)
        {
            objectArray[CheckArray(objectArray, obj)] = objectArray[objectArray.Length - 2];
            System.Array.Resize(ref objectArray, objectArray.Length - 1);
            objectArray[objectArray.Length - 1] = null;
        }
    }

	/// <summary>
	/// Shifts the entries after index i down over it, shrinks the list by one and returns the
	/// removed name. GetInteraction calls this only after CanInteract has found a filled slot 0.
	/// </summary>
	private string RemoveFromArray(int i)
	{
		 string removedObject = objectArray[i];

		do
		{
			objectArray[i] = objectArray[i + 1];
			i++;
		}
		while (i + 1 < objectArray.Length);

        System.Array.Resize(ref objectArray, objectArray.Length - 1);

		 return removedObject;
	}

    private int CheckArray(string [] array, string obj)
    {
        if (array[0] != null)
        {
            for (int i = 0; i <= array.Length - 2; i++)
            {
                if (obj == array[i])
                {
                    return i;
                }
            }
        }

        return -1;
    }

    private void ClearArray()
    {
        System.Array.Resize(ref objectArray, 1);
        objectArray[0] = null;
    }

    public bool CheckInteractions(string obj)
    {
        foreach (string i in interactions)
        {
            if (obj == i && i != null)
            {
                return true;
            }
        }

        return false;
    }

	private string GetInteraction()
	{
		return RemoveFromInteractions(RemoveFromArray(0));
	}

	private bool CanInteract()
	{
		if (objectArray[0] == null)
			return false;
		else
			return true;
	}

	private string RemoveFromInteractions(string obj)
	{
		if (obj == "SoundLog")
		{
			deleteSoundLog = true;
		}
		else if (CheckArray(interactions, obj) != -1)
		{
			int i = CheckArray(interactions, obj);

			do
			{
				interactions[i] = interactions[i + 1];
				i++;
			}
			while (i + 1 < interactions.Length);

			System.Array.Resize(ref interactions, interactions.Length - 1);
		}

		return obj;
	}

    private string MissingInteractions()
    {
        string ret = null;

        foreach (string i in interactions)
        {
            if (i != null)
            {
                if (ret == null)
                    ret = i;
                else
                    ret = ret + ", " + i;
            }
        }

        return ret;
    }

	/// <summary>
	/// Joins every slot, including the null end slot, so {Body, null} gives "Body, , ".
	/// </summary>
	private string AddedObjects()
	{
		string ret = null;
		
		foreach (string i in objectArray)
		{
			ret = ret + i + ", ";
		}
		
		return ret;
	}
}
