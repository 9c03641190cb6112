// The start: plays the engine's part. It builds what the scene holds (the popups and the two
// power-up containers), calls Start, runs the game scripts' startup, pays for one item and saves.
using System;
using UnityEngine;

// The root's children are NoGold, NoGem and Rate, in that order, and the loop near the end prints
// them in the same order.
GameObject root = new GameObject("Popups");
GenericWindowController windows = root.AddComponent<GenericWindowController>();
windows.rootTransform = root.transform;
windows.GO_NoGold = Child(root.transform, "NoGold");
windows.GO_NoGem = Child(root.transform, "NoGem");
windows.GO_Rate = Child(root.transform, "Rate");
// The stub adds components without ever running Start, so it is called by hand before anything can
// show a popup.
windows.Start();

Transform front = Container("Front");
Transform back = Container("Back");

// The catalogue must exist before getPrefs, which loads each power-up's level and cards from its
// keys, and before plugPowerUp binds the cards.
StaticVariables.createPowerUpsDic();
StaticVariables.getPrefs();
StaticVariables.updateBaseHP();
StaticVariables.plugPowerUp(front, "front");
StaticVariables.plugPowerUp(back, "back");

Console.WriteLine("First launch: " + (StaticVariables.isFirstLaunch == 0));
Console.WriteLine("Level " + StaticVariables.currentLevel + ", gold " + StaticVariables.currentGold + ", gems " + StaticVariables.currentGem);
Console.WriteLine("Block HP " + StaticVariables.baseBlockHP + ", boss HP " + StaticVariables.baseBossHP + ", chest HP " + StaticVariables.baseChestHP);
foreach (Transform container in new Transform[] { front, back })
{
	for (int i = 0; i < container.childCount; i++)
	{
		powerUp card = container.GetChild(i).gameObject.GetComponent<powerUpLogic>().powerUpRef;
		Console.WriteLine("Card " + card.namePower + ": level " + card.currentLevel + ", damage " + card.dommage);
	}
}

// A first launch keeps the field's gold, so this leaves 450. The next launch from the same folder
// loads those 450 and ends at 400.
bool paid = StaticVariables.PayInGold(50);
Console.WriteLine("Paid 50 gold: " + paid + ", gold left " + StaticVariables.currentGold);
for (int i = 0; i < root.transform.childCount; i++)
{
	GameObject popup = root.transform.GetChild(i).gameObject;
	Console.WriteLine("Popup " + popup.name + (popup.activeSelf ? " shows" : " hidden"));
}

// Writes PlayerPrefs.txt in the working folder, which the next launch reads back.
StaticVariables.savePrefs();

static GameObject Child(Transform parent, string name)
{
	GameObject child = new GameObject(name);
	child.transform.SetParent(parent);
	return child;
}

static Transform Container(string name)
{
	Transform container = new GameObject(name).transform;
	// Each container gets four cards, one for each power-up on a side, which plugPowerUp binds by
	// position.
	for (int i = 1; i <= 4; i++)
	{
		Child(container, name + i).AddComponent<powerUpLogic>();
	}
	return container;
}
