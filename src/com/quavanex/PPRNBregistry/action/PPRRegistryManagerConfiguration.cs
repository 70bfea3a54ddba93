/*
 * Loads every ".settings" file found under resources/pprregistry of the install path into an array
 * of property sets, one per adapter entry, and answers per-index queries about them.
 * RegistryActionServer calls init once, and getActionsOn then loops over indices 0 to size()-1.
 * Files that fail to load are dropped, so indices stay dense.
 */
using System;
using System.IO;

namespace com.quavanex.PPRNBregistry.action {
 public
 class PPRRegistryManagerConfiguration {
 private static com.quavanex.catjsystem.CATTrace _trace = new com.quavanex.catjsystem.CATTrace("PPRRegistryManagerConfiguration");
 /// <summary>
 /// Stays null before init, after destroy, or when no files are found; size() then returns 0.
 /// </summary>
 public com.quavanex.PPRNBbase.resource.JExtProperties[] h_settings;
 
 public PPRRegistryManagerConfiguration()
 {
  this.h_settings = null;
 }
 
 public virtual void  destroy()
 {
      h_settings=null;
 }
 
 public virtual void init(com.quavanex.catjsystem.catjsyenv.CATEnvironment iEnv)
 
 {
   _trace.println("PPRRegistryManagerConfiguration init");
   System.String[] list_files =
                      com.quavanex.catjsystem.CATUtilities.searchFileNames(iEnv.getValue("CATInstallPath", null), "resources/pprregistry", ".settings");
   if(list_files!=null)
   {
     this.h_settings = new com.quavanex.PPRNBbase.resource.JExtProperties[list_files.Length];
     System.String f = java.lang.System.getProperty("file.separator");
for(Int32 i = 0; 
         i < list_files.Length; 
         i++ )
        {
            // Each returned name gets the "pprregistry" folder and the separator in front and
            // ".settings" appended. On a "/" separator, "abc" becomes "pprregistry/abc.settings".
            System.String file = "pprregistry" + f + list_files[i]+ ".settings";
             try
             {
            // An IOException leaves this slot null, and the compaction below then removes it.
            this.h_settings[i] =
                          new com.quavanex.PPRNBbase.resource.JExtProperties(iEnv, file, null);
            }
            catch(java.io.IOException e)
            {
               e.printStackTrace();
            }
      }
      // Removes the null slots. With three files where the second fails, size() becomes 2 and the
      // third file moves to index 1.
      this.h_settings = Array.FindAll(this.h_settings, settings => settings != null);
    } else {
      java.lang.System.err.println("list_file is null. No O2A actions available");
      java.lang.System.err.println("InstallPath="+iEnv.getValue("CATInstallPath", null));
      java.lang.System.err.println("System file separator="+java.lang.System.getProperty("file.separator"));
      java.lang.System.err.println("File.pathSeparator="+java.io.File.pathSeparator);
    }
 }
 
 public virtual Int32 size()
 {
    if(h_settings!=null)
          return h_settings.Length;
          else
          return 0;
 }
 
 /// <summary>
 /// Compares with "yes" ignoring case. A missing setting defaults to "no", which gives false.
 /// </summary>
 public virtual bool isWPSupported(Int32 pos)
 {
     bool ret = false;
     System.String wpSupport = h_settings[pos].getProperty("WPSEnvironmentSupported", "no");
    ret = string.Equals(wpSupport, "yes", StringComparison.OrdinalIgnoreCase);
   return ret;
 }
 
 
 /// <summary>
 /// True when PortalEnvironment is "all", which is its default, or when it equals the given portal
 /// ID ignoring case.
 /// </summary>
 public virtual bool isAvailableInPortal(System.String iPortalID, Int32 pos)
 {
     bool ret = false;
     System.String wpSupport = h_settings[pos].getProperty("PortalEnvironment", "all");
    ret = string.Equals(wpSupport, "all", StringComparison.OrdinalIgnoreCase)
                 || string.Equals(wpSupport, iPortalID, StringComparison.OrdinalIgnoreCase);
   return ret;
 }
 
 
 public virtual System.String getNameValue(Int32 pos)
 {
   return h_settings[pos].getProperty("Name");
 }
 
 public virtual System.String getImplValue(Int32 pos)
 {
   return h_settings[pos].getProperty("Impl");
 }
 
 public virtual System.String getControlerValue(Int32 pos)
 {
    return h_settings[pos].getProperty("Ctrl");
 }
 
 /// <summary>
 /// Splits the comma list and trims each part. "A, B ,C" yields {"A","B","C"}, and a value with no
 /// comma yields a one-element array. A missing property gives null. Splitting continues only while
 /// a comma appears after the first character.
 /// </summary>
 public virtual System.String[] getCategoryValue(Int32 pos)
 {
    System.String category = h_settings[pos].getProperty("Category");
    if (category == null)
       return null;
       
    java.util.Vector categoriesVector = new java.util.Vector();
    category.Trim();
    while(category.IndexOf(",", StringComparison.Ordinal) > 0)
    {
     System.String temp = category.Substring(0, category.IndexOf(",", StringComparison.Ordinal) );
     category = category.Substring(category.IndexOf(",", 
         StringComparison.Ordinal) + 1);
     categoriesVector.addElement(temp.Trim());
     category = category.Trim();
    }
    if(category != null)
       categoriesVector.addElement(category.Trim());
       
      System.String[] arrayCategory = null;
       arrayCategory =new System.String[categoriesVector.size()];
       for(Int32 i = 0; 
          i < arrayCategory.Length; 
          i++ )
        arrayCategory[i] = ( String ) categoriesVector.elementAt(i);
         
      return arrayCategory;
 }
 
 }
}
