/*
 * Keeps a selection index into a caller-supplied option list, moved by W/S or the arrow keys and
 * wrapping at both ends.
 */
using UnityEngine;

public class MenuSelection {
	
	public string[] menuOption;
	private int selectedIndex;
	
	public MenuSelection() {
		selectedIndex = 0;
	}
	
	/// <summary>
	/// Wraps around: with four items, up from 0 gives 3 and down from 3 gives 0. Any other
	/// direction string leaves the index unchanged.
	/// </summary>
	private int MenuSelect(string[] menuItems, int selectedItem, string direction) {
		if (direction == "up") {
			if (selectedItem == 0) {
				selectedItem = menuItems.Length - 1;
			} else {
				selectedItem -= 1;
			}
		}
		if (direction == "down") {
			if (selectedItem == menuItems.Length - 1) {
				selectedItem = 0;
			} else {
				selectedItem += 1;
			}
		}
		return selectedItem;
	}
	
	public string GetSelection () {
		if (Input.GetKeyDown(KeyCode.S) || Input.GetKeyDown(KeyCode.DownArrow)) {
			selectedIndex = MenuSelect(menuOption, selectedIndex, "down");
		}
		if (Input.GetKeyDown(KeyCode.W) || Input.GetKeyDown(KeyCode.UpArrow)) {
			selectedIndex = MenuSelect(menuOption, selectedIndex, "up");
		}
		// menuOption must be set and non-empty, and the index must stay below its length.
		return menuOption[selectedIndex];
	}
	
	public void resetIndex () {
		selectedIndex = 0;
	}
	
}
