/*
 * Subclass of ZaltevikGameGUIManager that adds no members and keeps all inherited behavior.
 */
using UnityEngine;

public class MyZaltevikGameGUIManager : ZaltevikGameGUIManager {
	
}
