/*
 * Holds a category name; only code inside the class can construct it.
 */
namespace PropertyWizard.Core
{
  internal class PWCategory
  {
    public string Name { get; set; }
    
    private PWCategory(string name)
    {
      Name = name;
    }
  }
}
