/*
 * Mirrors OxyPlot's DataPoint as a class with settable X and Y and a parameterless constructor, so
 * points can be serialized. It converts single points or whole lists in both directions, keeping
 * their order.
 */
using OxyPlot;
namespace DataAccessRemote.Objects;

public class MyPoint
{
    public double X { get; set; }
    public double Y { get; set; }

    public MyPoint()
    {
        
    }

    public MyPoint(DataPoint dataPoint)
    {
        X = dataPoint.X;
        Y = dataPoint.Y;
    }

    public DataPoint GetDataPoint()
    {
        return new DataPoint(X, Y);
    }

    /// <summary>
    /// A null list throws in the foreach, and an empty list gives an empty result.
    /// </summary>
    public static List<DataPoint> GetListDataPoint(List<MyPoint> myPoints)
    {
        List<DataPoint> dataPoints = new List<DataPoint>();
        foreach (var item in myPoints)
        {
            dataPoints.Add(item.GetDataPoint());
        }
        return dataPoints;
    }
    public static List<MyPoint> GetListMyPoint(List<DataPoint> dataPoints)
    {
        List<MyPoint> myPoints = new();
        foreach (var item in dataPoints)
        {
            myPoints.Add(new MyPoint(item));
        }
        return myPoints;
    }

}
