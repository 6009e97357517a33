// Stands in for the framework's helper RaldaVia.SDProcessing.U: NumberWord, the Russian word form that goes with
// a number (1 акт, 2 акта, 5 актов; 11-14 take the third form).
namespace RaldaVia.SDProcessing
{
  public static partial class U
  {
    public static string NumberWord(int number, string one, string few, string many)
    {
      int n = System.Math.Abs(number) % 100;
      if (n >= 11 && n <= 14)
        return many;
      switch (n % 10)
      {
        case 1: return one;
        case 2: case 3: case 4: return few;
        default: return many;
      }
    }
  }
}
