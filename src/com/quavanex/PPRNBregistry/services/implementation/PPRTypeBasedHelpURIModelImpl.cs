/*
 * Maps an adapter and a type to a help URI using a static table. The table is filled lazily from
 * every .XMLHelp file found under resources/help/uri in the install path. On a missed key, the
 * lookup asks for the parent adapter, environment and type and recurses on them. The result,
 * including an empty string when there is no parent, is stored back, so the walk runs only once
 * per key. reset drops the table so the next lookup reloads the files.
 */
using System;
using System.Collections;
using System.IO;
using com.quavanex.catjsystem;
using com.quavanex.catjsystem.catjsyxmlapp;
using com.quavanex.PPRNBbase.interfaces;
using com.quavanex.PPRNBregistry.services.type;

namespace com.quavanex.PPRNBregistry.services.implementation
{
   /// 
   /// Default implementation of the help URI naming model.
   /// 

   public class PPRTypeBasedHelpURIModelImpl : PPRTypeBasedHelpURIModelIF
   {
      
      /// <summary>
      /// Keys are the adapter, a hyphen and the type, for example "A-Part". The environment is not
      /// part of the key, so all environments of one adapter share an entry.
      /// </summary>
      protected static java.util.Hashtable _helpURITable;

      /// 
      /// Default implementation.
      /// 
      
      public virtual String getTypeBasedHelpURI (String iAdapter, String iEnv, String iType, CATSession iSession)
      {
         if (_helpURITable == null)
            loadTypeBasedHelpURI (iSession);

         String table_key=iAdapter+'-'+iType;

         String ret = (String)_helpURITable.get(table_key);
         if (ret==null)
         {
            // Merge with parent adapter-env-types
            String[] adapEnvType = PPRTypeServices.parentAdapterEnvType(iAdapter,iEnv,iType,iSession);
            // A null parent type ends the recursion, and the result is an empty URI.
            if (adapEnvType[2]==null)
               ret="";
            else
               ret=getTypeBasedHelpURI(adapEnvType[0],adapEnvType[1],adapEnvType[2],iSession);
            _helpURITable.put(table_key, ret);
            return ret;
         }
         return ret;
      }

      public static void loadTypeBasedHelpURI(CATSession iSession)
      {
         _helpURITable= new java.util.Hashtable();
         String catInstallPath =iSession.getEnv().getValue("CATInstallPath", null);

         java.io.File[] helpfiles=CATUtilities.searchFiles(catInstallPath, "resources/help/uri", ".XMLHelp");

         if (helpfiles.Length>0)
            {
            // Build XMLHelp.
            for (int j=0; j<helpfiles.Length; j++)
               {
               // Opening file
               CATXMLNode helpBind = CATXMLNode.createNode(helpfiles[j]);
                  {
                     // The file-level Adapter defaults to "ALL" and applies to every entry that
                     // sets no Adapter of its own.
                     String fadapter = helpBind.getAttr("Adapter", "ALL");
                  
                     // For each XMLHelp file, builds a hashtable with [adapter+type,URL]
                     java.util.Enumeration helpEnum = helpBind.getChildren();
                     while (helpEnum.hasMoreElements())
                     {
                        CATXMLNode node = (CATXMLNode) helpEnum.nextElement();
                        if (node.tagIs("Entry"))
                        {
                           String type = node.getAttr("Type", null);
                           String uri = node.getAttr("URI", null);
                           String adapter = node.getAttr("Adapter", fadapter);
                           // Entries that lack a type or a URI are skipped. A duplicate key from a
                           // later entry or file overwrites the earlier one.
                           if (type != null && uri != null && adapter != null)
                              _helpURITable.put(adapter+'-'+type, uri);
                        }
                     }
                  }
               }
            }
      }
      public static void reset()
      {
         _helpURITable = null;
      }
   }
}
