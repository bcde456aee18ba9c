/*
 * Pairs a generated structure type id with the trace print format mode, and holds a static array
 * shared across all instances.
 */
using System;

using CommonUtils;
using CommonUtils.DefsGen;

namespace TracePrintGenerated {
   public partial struct StructureGeneratedDescriptor {
      public KerDefinesGeneratedTypes StructureTypeId;
      public TracePrintTypeFormatMode TraceFormatMode;

      /// <summary>
      /// Starts empty; entries are typed as ValueType, so struct values stored here are boxed.
      /// </summary>
      static public ValueType[] Desc = new ValueType[] {
      };

      public StructureGeneratedDescriptor(KerDefinesGeneratedTypes a_StructureTypeId,TracePrintTypeFormatMode a_TraceFormatMode) {
         this.StructureTypeId = a_StructureTypeId;
         this.TraceFormatMode = a_TraceFormatMode;
    }
  }
}
