/*
 * Keeps a string-keyed dictionary of values in memory and writes the whole dictionary out with
 * BinaryFormatter to a file under the persistent data path, to PlayerPrefs as Base64, to a Base64
 * string or to a byte array. Each format has a matching load method. On success that load replaces
 * dataBox as a whole, with SaveDataBinder limiting which types may be read. Values go in and out
 * through typed Set/Get pairs keyed by name, and a Get must use the same type the value was stored
 * with. Save and load failures are caught and reported as false, an empty string or null rather
 * than thrown.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;

public class PSaveKit
{
    /// <summary>
    /// 데이터를 저장하는 박스
    /// </summary>
    public Dictionary<string, object> dataBox = new Dictionary<string, object>();

    #region Set / Get Functions
    // Set 함수 *****************************************************************************
    public void SetBool(string key, bool value)
    {
        // Adds the key or overwrites it, so the last write wins and also replaces the stored type:
        // after SetInt("a", 1) then SetFloat("a", 1f), GetInt("a") no longer works. All Set
        // methods follow this pattern.
        if (!dataBox.ContainsKey(key))
            dataBox.Add(key, value);
        else
            dataBox[key] = value;
    }

    public void SetInt(string key, int value)
    {
        if (!dataBox.ContainsKey(key))
            dataBox.Add(key, value);
        else
            dataBox[key] = value;
    }

    public void SetLong(string key, long value)
    {
        if (!dataBox.ContainsKey(key))
            dataBox.Add(key, value);
        else
            dataBox[key] = value;
    }

    public void SetFloat(string key, float value)
    {
        if (!dataBox.ContainsKey(key))
            dataBox.Add(key, value);
        else
            dataBox[key] = value;
    }

    public void SetDouble(string key, double value)
    {
        if (!dataBox.ContainsKey(key))
            dataBox.Add(key, value);
        else
            dataBox[key] = value;
    }

    public void SetString(string key, string value)
    {
        if (!dataBox.ContainsKey(key))
            dataBox.Add(key, value);
        else
            dataBox[key] = value;
    }

    /// <summary>
    /// The object must be serializable by BinaryFormatter for the save methods to succeed, and its
    /// type must pass SaveDataBinder.IsAllowed for the load methods to read it back.
    /// </summary>
    public void SetObject(string key, object t)
    {
        if (!dataBox.ContainsKey(key))
            dataBox.Add(key, t);
        else
            dataBox[key] = t;
    }

    /// <summary>
    /// The array itself is stored, not a copy, so later changes the caller makes to it are what
    /// gets saved.
    /// </summary>
    public void SetIntArray(string key, int[] values)
    {
        if (!dataBox.ContainsKey(key))
            dataBox.Add(key, values);
        else
            dataBox[key] = values;
    }

    public void SetFloatArray(string key, float[] values)
    {
        if (!dataBox.ContainsKey(key))
            dataBox.Add(key, values);
        else
            dataBox[key] = values;
    }

    public void SetStringArray(string key, string[] values)
    {
        if (!dataBox.ContainsKey(key))
            dataBox.Add(key, values);
        else
            dataBox[key] = values;
    }

    // Get 함수 ************************************************************************
    public bool GetBool(string key, bool defaultValue = false)
    {
        // The default is returned only when the key is missing; a key holding another type makes
        // the unboxing cast throw InvalidCastException.
        if (!dataBox.ContainsKey(key))
            return defaultValue;

        return (bool)dataBox[key];
    }

    public int GetInt(string key, int defaultValue = 0)
    {
        if (!dataBox.ContainsKey(key))
            return defaultValue;

        // Unboxing needs the exact type, so a value stored with SetLong or SetFloat under this key
        // cannot be read here.
        return (int)dataBox[key];
    }


    public long GetLong(string key, long defaultValue)
    {
        if (!dataBox.ContainsKey(key))
            return defaultValue;

        return (long)dataBox[key];
    }

    public double GetDouble(string key, double defaultValue)
    {
        if (!dataBox.ContainsKey(key))
            return defaultValue;

        return (double)dataBox[key];
    }

    public float GetFloat(string key, float defaultValue = 0f)
    {
        if (!dataBox.ContainsKey(key))
            return defaultValue;

        return (float)dataBox[key];
    }

    public string GetString(string key, string defaultValue)
    {
        if (!dataBox.ContainsKey(key))
            return defaultValue;

        return (string)dataBox[key];
    }

    public T GetObject<T>(string key, T defaultT)
    {
        try
        {
            if (!dataBox.ContainsKey(key))
                return defaultT;

            // A failed cast is caught below, so unlike the other getters a type mismatch returns
            // defaultT instead of throwing.
            return (T)dataBox[key];
        }
        catch
        {
            return defaultT;
        }
    }

    public int[] GetIntArray(string key, int[] defaultValue)
    {
        if (!dataBox.ContainsKey(key))
            return defaultValue;

        return (int[])dataBox[key];
    }

    public float[] GetFloatArray(string key, float[] defaultValue)
    {
        if (!dataBox.ContainsKey(key))
            return defaultValue;

        return (float[])dataBox[key];
    }

    public string[] GetStringArray(string key, string[] defaultValue)
    {
        if (!dataBox.ContainsKey(key))
            return defaultValue;

        return (string[])dataBox[key];
    }

    #endregion

    private void ResetDic()
    {
        // A new dictionary is assigned rather than the old one cleared, so code still holding the
        // previous dataBox reference keeps its contents.
        dataBox = new Dictionary<string, object>();
    }

    private string GetPath(string fileName)
    {
        // For fileName "save.dat" this is the persistent data folder followed by "/save.dat".
        return Application.persistentDataPath + "/" + fileName;
    }

    /// <summary>
    /// Attached to the formatter by every load method. BindToType resolves each type named in the
    /// stream and throws SerializationException when it cannot be found or is not allowed; the load
    /// methods catch this and return false.
    /// </summary>
    private sealed class SaveDataBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            Type t = Type.GetType(typeName + ", " + assemblyName);
            if (t == null || !IsAllowed(t))
                throw new SerializationException("Type not allowed: " + typeName);
            return t;
        }

        private static bool IsAllowed(Type t)
        {
            // Arrays are judged by their element type, so int[] passes because int is primitive.
            if (t.IsArray)
                return IsAllowed(t.GetElementType());
            if (t.IsGenericType)
            {
                // Every generic argument must pass on its own, and then the open definition is
                // checked below; for Dictionary<string, object> both arguments pass and
                // Dictionary<,> passes through the namespace test.
                foreach (Type a in t.GetGenericArguments())
                    if (!IsAllowed(a))
                        return false;
                t = t.GetGenericTypeDefinition();
                // Nullable<T> is accepted once its argument has passed.
                if (t == typeof(Nullable<>))
                    return true;
            }
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(object)
                || t == typeof(decimal) || t == typeof(DateTime) || t == typeof(TimeSpan) || t == typeof(Guid)
                || t.Namespace == "System.Collections.Generic"
                || t.Assembly == typeof(PSaveKit).Assembly;
        }
    }

    #region Deserialize

    public bool Load(byte[] byteData)
    {
        // Null or empty input counts as "no save yet": the box is emptied and the load reports
        // success.
        if (byteData == null || byteData.Length == 0)
        {
            ResetDic();
            return true;
        }

        bool r = true;

        BinaryFormatter formatter = null;
        MemoryStream stream = null;

        try
        {
            formatter = new BinaryFormatter();
            formatter.Binder = new SaveDataBinder();
            stream = new MemoryStream(byteData);
            // dataBox is assigned only after Deserialize and the cast both succeed, so on failure
            // the previous contents stay in place.
            dataBox = (Dictionary<string, object>)formatter.Deserialize(stream);
        }
        catch (Exception)
        {
            r = false;
        }
        finally
        {
            if (stream != null)
                stream.Close();
        }

        return r;
    }

    public bool Load(string fileName)
    {
        bool r = true;

        FileStream fs = null;
        BinaryFormatter formatter = null;

        try
        {
            // FileMode.Open throws when the file does not exist; that case returns false and
            // leaves dataBox unchanged.
            fs = new FileStream(GetPath(fileName), FileMode.Open);
            formatter = new BinaryFormatter();
            formatter.Binder = new SaveDataBinder();
            dataBox = (Dictionary<string, object>)formatter.Deserialize(fs);

        }
        catch (Exception)
        {
            r = false;
        }
        finally
        {
            if (fs != null)
            {
                fs.Close();
                fs = null;
            }
            formatter = null;
        }

        return r;
    }

    public bool IsEmptyData
    {
        get
        {
            if (dataBox.Count == 0)
                return true;

            return false;
        }
    }

    public bool LoadFromBase64String(string _data)
    {
        bool r = true;

        BinaryFormatter formatter = null;
        MemoryStream stream = null;

        // The box is emptied before the attempt, so unlike the two Load overloads, a failed load
        // here leaves dataBox empty rather than unchanged.
        dataBox = new Dictionary<string, object>();

        try
        {
            if (string.IsNullOrEmpty(_data))
            {
                ResetDic();
            }
            else
            {
                formatter = new BinaryFormatter();
                // Text that is not valid Base64 makes FromBase64String throw FormatException,
                // which is caught and returns false.
                stream = new MemoryStream(Convert.FromBase64String(_data));
                formatter.Binder = new SaveDataBinder();
                dataBox = (Dictionary<string, object>)formatter.Deserialize(stream);
            }
        }
        catch (Exception)
        {
            r = false;
        }
        finally
        {
            if (stream != null)
            {
                stream.Close();
                stream = null;
            }
            formatter = null;
        }

        return r;
    }

    public bool LoadFromPlayerPrefs(string saveKey)
    {
        bool r = true;

        BinaryFormatter formatter = null;
        MemoryStream stream = null;

        dataBox = new Dictionary<string, object>();

        try
        {
            // A missing key reads as an empty string, which gives an empty box and a true result.
            string data = PlayerPrefs.GetString(saveKey, string.Empty);
            if (string.IsNullOrEmpty(data))
            {
                ResetDic();
            }
            else
            {
                formatter = new BinaryFormatter();
                stream = new MemoryStream(Convert.FromBase64String(data));
                formatter.Binder = new SaveDataBinder();
                dataBox = (Dictionary<string, object>)formatter.Deserialize(stream);
            }
        }
        catch (Exception)
        {
            r = false;
        }
        finally
        {
            if (stream != null)
            {
                stream.Close();
                stream = null;
            }
            formatter = null;
        }

        return r;
    }
    #endregion

    #region Serialize 

    public bool SaveToPlayerPrefs(string saveKey)
    {
        bool r = true;

        BinaryFormatter formatter = null;
        MemoryStream stream = null;

        try
        {
            formatter = new BinaryFormatter();
            stream = new MemoryStream();
            formatter.Serialize(stream, dataBox);
            // Pairs with LoadFromPlayerPrefs, which reverses the Base64 encoding.
            PlayerPrefs.SetString(saveKey, Convert.ToBase64String(stream.GetBuffer()));
            // Flushes PlayerPrefs to storage right away instead of waiting for the application to
            // quit.
            PlayerPrefs.Save();
        }
        catch (Exception)
        {
            r = false;
        }
        finally
        {
            if (stream != null)
            {
                stream.Close();
                stream = null;
            }
            formatter = null;
        }

        return r;
    }

    public bool Save(string fileName)
    {
        bool r = true;

        FileStream fs = null;
        BinaryFormatter formatter = null;

        try
        {
            // FileMode.Create creates the file or truncates an existing one, so each save replaces
            // the previous file completely.
            fs = new FileStream(GetPath(fileName), FileMode.Create);
            formatter = new BinaryFormatter();
            formatter.Serialize(fs, dataBox);
        }
        catch (Exception)
        {
            r = false;
        }
        finally
        {
            if (fs != null)
            {
                fs.Close();
                fs = null;
            }

            formatter = null;
        }

        return r;
    }

    /// <summary>
    /// Pairs with LoadFromBase64String. On failure it returns string.Empty, which that loader reads
    /// as an empty box.
    /// </summary>
    public string ToBase64String()
    {

        BinaryFormatter formatter = null;
        MemoryStream stream = null;

        try
        {
            formatter = new BinaryFormatter();
            stream = new MemoryStream();
            formatter.Serialize(stream, dataBox);
            return Convert.ToBase64String(stream.GetBuffer());

        }
        catch (Exception)
        {
            return string.Empty;
        }
        finally
        {
            if (stream != null)
            {
                stream.Close();
                stream = null;
            }
            formatter = null;
        }
    }

    /// <summary>
    /// Pairs with Load(byte[]). On failure it returns null, which that overload treats as an empty
    /// box and reports as success.
    /// </summary>
    public byte[] ToByteArray()
    {

        BinaryFormatter formatter = null;
        MemoryStream stream = null;

        byte[] bytes = null;

        try
        {
            formatter = new BinaryFormatter();
            stream = new MemoryStream();
            formatter.Serialize(stream, dataBox);
            bytes = stream.GetBuffer();
        }
        catch (Exception)
        {
            bytes = null;
        }
        finally
        {
            if (stream != null)
            {
                stream.Close();
            }
        }

        return bytes;

    }
    #endregion
}
