/*
 * Persists two settings classes in PlayerPrefs by running them through BinaryFormatter and storing
 * the bytes as base64 text. GameProperties and GeneralProperties share the saveKey prefix but use
 * separate keys per slot number, and Load on a missing key returns a fresh default object without
 * raising onLoadingDone. The deserialize methods raise onLoadingDone with SUCCESS or ERROR, and
 * the nested binder limits which types deserialization may create. The GameProperties Delete, Load
 * and DeserializeProperties are explicit interface members, reachable only through an
 * ISave<GameProperties> reference.
 */
using System;
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System.Runtime.Serialization;
using System.Reflection;


public class SaveManager : ISave<GameProperties>,ISave<GeneralProperties>
{
    public event LoadingDone onLoadingDone;

    /// <summary>
    /// Slot 2 is stored under "serializedData2" for GameProperties and under
    /// "serializedDataGeneral2" for GeneralProperties.
    /// </summary>
    private  string saveKey  = "serializedData";

    public sealed class VersionDeserializationBinder : SerializationBinder
    {
        public override System.Type BindToType(string assemblyName, string typeName)
        {
            if (!string.IsNullOrEmpty(assemblyName) && !string.IsNullOrEmpty(typeName))
            {
                System.Type typeToDeserialize = null;
                // The assembly name recorded in the data is discarded, and the type is looked up
                // in the running assembly instead.
                assemblyName = Assembly.GetExecutingAssembly().FullName;

                // The following line of code returns the type. 
                typeToDeserialize = System.Type.GetType(string.Format("{0}, {1}", typeName, assemblyName));

                // Types not found there, such as string or List<int>, are tried in the core
                // library by their full name.
                if (typeToDeserialize == null)
                    typeToDeserialize = typeof(object).Assembly.GetType(typeName);

                if (typeToDeserialize != null && IsAllowedType(typeToDeserialize))
                    return typeToDeserialize;
            }

            // Empty names, unknown types and refused types all end here; the exception lands in
            // DeserializeProperties' catch as an ERROR event.
            throw new SerializationException("Unexpected type in saved data: " + typeName);
        }

        /// <summary>
        /// Arrays and generic types are judged by their element and argument types, then by the
        /// generic definition. Delegates are refused and anything from the running assembly is
        /// allowed. From the core library only primitives, enums, string, decimal, DateTime,
        /// TimeSpan, Nullable and System.Collections.Generic types pass. For example,
        /// Dictionary&lt;string, int[]&gt; passes, while List&lt;Action&gt; fails on Action.
        /// </summary>
        private static bool IsAllowedType(System.Type type)
        {
            if (type.IsArray)
                return IsAllowedType(type.GetElementType());
            if (type.IsGenericType)
            {
                foreach (System.Type argument in type.GetGenericArguments())
                {
                    if (!IsAllowedType(argument)) return false;
                }
                type = type.GetGenericTypeDefinition();
            }
            if (typeof(Delegate).IsAssignableFrom(type)) return false;
            if (type.Assembly == Assembly.GetExecutingAssembly()) return true;
            if (type.Assembly != typeof(object).Assembly) return false;
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal)
                || type == typeof(DateTime) || type == typeof(TimeSpan) || type == typeof(Nullable<>)
                || type.Namespace == "System.Collections.Generic";
        }
    }
    void ISave<GeneralProperties>.Delete(int saveNumber)
    {
		Debug.Log ("DELETE1");
        string saveName = saveKey + "General" + saveNumber;

        // A missing slot is only logged; nothing is thrown.
        if (!PlayerPrefs.HasKey(saveName))
        {
            Debug.Log("Error: " + saveName + " is null ");
        }
        else
        {
            PlayerPrefs.DeleteKey(saveName);
        }

    }
    void ISave<GameProperties>.Delete(int saveNumber)
    {
		Debug.Log ("DELETE");
        string saveName = saveKey + saveNumber;

        if (!PlayerPrefs.HasKey(saveName))
        {
            DebugMessages.Write("Error: " + saveKey + saveNumber + " is null ");
        }
        else
        {
            PlayerPrefs.DeleteKey(saveName);
        }
    }


    GameProperties ISave<GameProperties>.Load(int saveNumber)
    {
        GameProperties returnData = new GameProperties();
        
        string saveName = saveKey + saveNumber;
        if (!PlayerPrefs.HasKey(saveName))
        {
            DebugMessages.Write("Error: " + saveKey + saveNumber + " does not exist-> set default value ");
        }
        else
        {
            string serializedString = PlayerPrefs.GetString(saveName);
            // The explicit member needs this cast to be called from inside the class.
            returnData = ((ISave<GameProperties>)this).DeserializeProperties(serializedString);
        }
        return returnData;
    }


    GameProperties ISave<GameProperties>.DeserializeProperties(string content)
    {
        DebugMessages.Write("DeserializeProperties");
        // This Mono environment variable is set before every BinaryFormatter in this class is
        // created.
        System.Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");
        // Decoding runs outside the try, so text that is not valid base64 throws to the caller
        // instead of raising ERROR.
        MemoryStream memoryStream = new MemoryStream(Convert.FromBase64String(content));
        BinaryFormatter deserializer = new BinaryFormatter();
        deserializer.Binder = new VersionDeserializationBinder();
        GameProperties returnData = new GameProperties();
        try
        {

            // The as cast gives null, with SUCCESS still raised, when the data's root object is
            // another allowed type.
            returnData = deserializer.Deserialize(memoryStream) as GameProperties;
            DebugMessages.Write(" Deserialization success");
            TriggerLoadingDoneEvent(LoadMessages.SUCCESS);
            
        }
        catch
        {
            // On failure the default object made above is returned, so the caller gets fresh
            // defaults together with the ERROR event.
            DebugMessages.Write(" Deserialization error");
            TriggerLoadingDoneEvent(LoadMessages.ERROR);
        }
        return returnData;
    }

    public void TriggerLoadingDoneEvent(LoadMessages errorMessage)
    {
        if (onLoadingDone != null) onLoadingDone(errorMessage);
    }

    public void Save(GeneralProperties dataToSave, int saveNumber)
    {
        string serializedDataToSave = SerializeProperties(dataToSave);

        PlayerPrefs.SetString(saveKey + "General" + saveNumber, serializedDataToSave);

    }
    public void Save(GameProperties dataToSave, int saveNumber)
    {
        string serializedDataToSave = SerializeProperties(dataToSave);

        PlayerPrefs.SetString(saveKey + saveNumber, serializedDataToSave);

    }
    public GeneralProperties  Load(int saveNumber)
    {
        GeneralProperties returnData = new GeneralProperties();

        string saveName = saveKey + "General" + saveNumber;
        if (!PlayerPrefs.HasKey(saveName))
        {
            DebugMessages.Write("Error: " + saveName + " does not exist-> set default value ");
        }
        else
        {
            string serializedString = PlayerPrefs.GetString(saveName);
            returnData = DeserializeProperties(serializedString);
        }
        return returnData;
    }
    #region SAVE METHODS
    /// <summary>
    /// A failed Serialize is only logged; the base64 of whatever reached the stream is still
    /// returned and saved.
    /// </summary>
    public string SerializeProperties(GeneralProperties dataToSave)
    {
        DebugMessages.Write("SerializeProperties");
        System.Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");
        MemoryStream memoryStream = new System.IO.MemoryStream();
        BinaryFormatter serializer = new BinaryFormatter();
        serializer.Binder = new VersionDeserializationBinder();
        try
        {
            serializer.Serialize(memoryStream, dataToSave);
            DebugMessages.Write(" Serialization success");
        }
        catch
        {
            DebugMessages.Write(" Serialization error");
        }

        return Convert.ToBase64String(memoryStream.GetBuffer());
    }

    public string SerializeProperties(GameProperties dataToSave)
    {
        DebugMessages.Write("SerializeProperties");
        System.Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");
        MemoryStream memoryStream = new System.IO.MemoryStream();
        BinaryFormatter serializer = new BinaryFormatter();
        serializer.Binder = new VersionDeserializationBinder();
        try
        {
            serializer.Serialize(memoryStream, dataToSave);
            DebugMessages.Write(" Serialization success");
        }
        catch
        {
            DebugMessages.Write(" Serialization error");
        }

        return Convert.ToBase64String(memoryStream.GetBuffer());
    }

    public GeneralProperties DeserializeProperties(string content)
    {
        DebugMessages.Write("DeserializeProperties");
        System.Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");
        MemoryStream memoryStream = new MemoryStream(Convert.FromBase64String(content));
        BinaryFormatter deserializer = new BinaryFormatter();
        deserializer.Binder = new VersionDeserializationBinder();
        GeneralProperties returnData = new GeneralProperties();
        try
        {
            returnData = deserializer.Deserialize(memoryStream) as GeneralProperties;
            DebugMessages.Write(" Deserialization success");
            TriggerLoadingDoneEvent(LoadMessages.SUCCESS);
        }
        catch
        {
            DebugMessages.Write(" Deserialization error");
            TriggerLoadingDoneEvent(LoadMessages.ERROR);
        }
        return returnData;
    }
    #endregion
}
