using System;

using LitJson;

using UnityEngine;

public class JsonMapper
{
    /// <summary>
    /// Runs on first use of this class. It registers LitJson conversions that write float and
    /// ulong, and read doubles into float, ints into long and longs into ulong; dates go in
    /// round-trip form.
    /// </summary>
    static JsonMapper()
    {
        LitJson.JsonMapper.RegisterExporter(new ExporterFunc<float>((obj, writer) =>
        {
            writer.Write(Convert.ToDouble(obj));
        }));
        LitJson.JsonMapper.RegisterExporter(new ExporterFunc<ulong>((obj, writer) =>
        {
            writer.Write(Convert.ToUInt64(obj));
        }));
        LitJson.JsonMapper.RegisterImporter<double, float>((input) =>
        {
            return Convert.ToSingle(input);
        });
        LitJson.JsonMapper.RegisterImporter<int, long>((input) =>
        {
            return Convert.ToInt64(input);
        });
        // The save keeps money above the int range and dates to the tick.
        LitJson.JsonMapper.RegisterImporter<long, ulong>((input) =>
        {
            return Convert.ToUInt64(input);
        });
        LitJson.JsonMapper.RegisterExporter(new ExporterFunc<DateTime>((obj, writer) =>
        {
            writer.Write(obj.ToString("o", System.Globalization.CultureInfo.InvariantCulture));
        }));
        LitJson.JsonMapper.RegisterImporter<string, DateTime>((input) =>
        {
            return DateTime.Parse(input, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.RoundtripKind);
        });
    }

    public static T ToObject<T>(string json)
    {
        return LitJson.JsonMapper.ToObject<T>(json);
    }

    public static string ToJson(object obj)
    {
        return LitJson.JsonMapper.ToJson(obj);
    }
}
