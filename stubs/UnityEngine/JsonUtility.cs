// Stand-in for UnityEngine.JsonUtility: Unity's serialization rules (public and [SerializeField] fields of [Serializable] types) over Newtonsoft.Json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
	/// <summary>
	/// Serialization runs through Newtonsoft.Json, with a contract resolver that keeps Unity's
	/// field rules: fields of the type and then its bases, base first, that are public or
	/// [SerializeField], not readonly or [NonSerialized], and of a serializable type. Properties
	/// and auto-property backing fields are left out. A missing value is written as a blank rather
	/// than as null, and the serializer is set to replace existing objects rather than merge into
	/// them.
	/// </summary>
	public static class JsonUtility
	{
		class UnityRules : DefaultContractResolver
		{
			internal static bool Serializable(Type t)
			{
				if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
				if (t.IsArray) return t.GetArrayRank() == 1 && Element(t.GetElementType());
				if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Element(t.GetGenericArguments()[0]);
				if (typeof(Object).IsAssignableFrom(t) || t.IsAbstract || t.IsInterface || t == typeof(object)) return false;
				if (t.IsGenericType || (t.Namespace ?? "").StartsWith("System")) return false;
				return t.IsDefined(typeof(SerializableAttribute), false) || (t.IsValueType && t.Namespace == "UnityEngine");
			}
			static bool Element(Type t) => !t.IsArray && !(t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) && Serializable(t);
			protected override List<MemberInfo> GetSerializableMembers(Type t)
			{
				var chain = new List<Type>();
				for (var b = t; b != null && b != typeof(object) && b != typeof(ValueType); b = b.BaseType) chain.Insert(0, b);
				return chain.SelectMany(b => b.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					.Where(f => !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), false))
						&& !f.Name.Contains('<') && Serializable(f.FieldType))
					.Cast<MemberInfo>().ToList();
			}
			protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization ms)
			{
				var p = base.CreateProperty(member, ms);
				p.Readable = p.Writable = true; p.Ignored = false;
				var f = (FieldInfo)member; var t = f.FieldType;
				p.ValueProvider = new OrBlank(p.ValueProvider, t);
				p.NullValueHandling = NullValueHandling.Ignore;
				return p;
			}
			protected override JsonContract CreateContract(Type t)
			{
				if (!t.IsPrimitive && !t.IsEnum && t != typeof(string) && !t.IsArray && !typeof(IEnumerable).IsAssignableFrom(t)) return CreateObjectContract(t);
				return base.CreateContract(t);
			}
		}
		// Unity writes no nulls: a null string is "", a null list or array is empty, a null class is a blank instance.
		class OrBlank : IValueProvider
		{
			readonly IValueProvider inner; readonly Type t;
			public OrBlank(IValueProvider inner, Type t) { this.inner = inner; this.t = t; }
			public void SetValue(object target, object value) => inner.SetValue(target, value);
			public object GetValue(object target)
			{
				var v = inner.GetValue(target);
				if (v != null) return v;
				if (t == typeof(string)) return "";
				if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
				return Activator.CreateInstance(t);
			}
		}
		static readonly JsonSerializerSettings settings = new JsonSerializerSettings
		{
			ContractResolver = new UnityRules(),
			ObjectCreationHandling = ObjectCreationHandling.Replace,
			NullValueHandling = NullValueHandling.Ignore,
			FloatFormatHandling = FloatFormatHandling.DefaultValue,
			DateParseHandling = DateParseHandling.None,
		};
		public static string ToJson(object obj) => ToJson(obj, false);
		public static string ToJson(object obj, bool prettyPrint)
		{
			if (obj == null || obj is string || obj.GetType().IsPrimitive || obj.GetType().IsEnum) return "";
			var s = JsonSerializer.Create(settings); s.Formatting = prettyPrint ? Formatting.Indented : Formatting.None;
			var w = new System.IO.StringWriter();
			using (var jw = new JsonTextWriter(w) { Indentation = 4 }) s.Serialize(jw, obj);
			return w.ToString();
		}
		public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));
		public static object FromJson(string json, Type type)
		{
			if (string.IsNullOrEmpty(json)) return null;
			try { return JsonConvert.DeserializeObject(json, type, settings) ?? Activator.CreateInstance(type); }
			catch (JsonException e) { throw new ArgumentException("JSON parse error: " + e.Message, e); }
		}
	}
}
