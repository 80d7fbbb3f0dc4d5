/*
 * Holds string keys used by the social sharing code for its image, store link and messages.
 */
using UnityEngine;

public static class ZaltevikConstants {
	public static string URL_FACEBOOK_IMAGE = "facebook_image";
	public static string URL_LINK_STORE = "store_link";
	
	public static string MESSAGE_WIN = "message_win";
	public static string MESSAGE_LOST = "message_lost";
	public static string DESCRIPTION = "description";
}
