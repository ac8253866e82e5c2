/*
 * Shared names for saved options and Analytics logging: Option values are turned into strings for
 * PlayerPrefs keys, and the string fields name the events and their parameters.
 */
using System;


[System.Serializable]
public class OutRushConstants
{
  /// <summary>
  /// Keys are built from the member names through ToString, so renaming a member loses its saved
  /// setting.
  /// </summary>
  public enum Option    {
    HAPTICFEEDBACKOPTION = 0,
    SKIPSTORYOPTION = 1,
    SOUNDOPTION = 2
  }

  public static string EVENT_SHOW_SCREEN = "show_screen_event";
  public static string EVENT_LEVEL_FAILED = "level_failed_event";
  public static string EVENT_OPEN_LINK = "open_link_event";
  public static string EVENT_SET_OPTION = "set_option_event";
  public static string PARAMETER_SCREEN_NAME = "screen_name";
  public static string PARAMETER_NUMBER_OF_RETRIES = "number_of_retries";
  public static string PARAMETER_OBSTACLE_NAME = "obstacle_name";
  public static string PARAMETER_OBSTACLE_POSITION = "obstacle_position";
  public static string PARAMETER_OBSTACLE_DATA = "obstacle_data";
  public static string PARAMETER_LINK = "link";
  public static string PARAMETER_OPTION_NAME = "option_name";
  public static string PARAMETER_OPTION_VALUE = "option_value";  
}
