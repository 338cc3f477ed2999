/*
 * Reads ConfigManager's dictionaries by ID: an unknown error code yields a fallback message ending
 * in the code in uppercase hex, and an unknown model ID leaves the ref argument untouched.
 */
using UnityEngine;

public class ConfigFunction
{
    public static string getErrorCode(int errorcode)
    {
        if (ConfigManager.error_dict.ContainsKey(errorcode))
        {
            return ConfigManager.error_dict[errorcode].value;
        }

        // Example: code 255 gives "FF" inside the parentheses.
        return "系统错误(" + errorcode.ToString("X") + ")";
    }

    public static void getModel(int modelID, ref veldarex.MODEL model)
    {
        if (ConfigManager.model_dict.ContainsKey(modelID))
        {
            model = ConfigManager.model_dict[modelID];
        }
    }
}
