/*
 * Links bus group addresses to communication objects kept in two shared collections. comm_objects
 * is an ArrayList whose positions serve as object indexes. ets_coll is a Hashtable from group
 * string to KNXObject, which records the group's telegram type and the objects attached to it. The
 * three linking methods share one path: validate the group, refuse a group whose recorded telegram
 * type differs from the one the function needs, reuse an equivalent attached object when allowed,
 * and otherwise append a new object and attach it. getObjTypeForFunction picks the category of new
 * objects, and isEquivalentFunctionType decides which functions may share one object.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace commComponents {
  /// <summary>
  /// Holds the callbacks and project folder set by initWithDelegate; the static linking helpers
  /// below read none of this instance state.
  /// </summary>
  public class GenericComponent : GlobalizedPropertyGrid.GlobalizedObject {

    /// <summary>
    /// Project folder passed to initWithDelegate; it stays null until that call.
    /// </summary>
    public string project_dir;

    /// <summary>
    /// Each callback field is null until initWithDelegate assigns it, so invoking one earlier
    /// throws NullReferenceException.
    /// </summary>
    public d_Refresh propEditorRefresh = null;
    public d_Call proxy_call = null;
        
    public d_searchObjByType searchObjByType = null;
    public d_searchCommandDescs searchCommandDescs = null;
    public d_validateNewFile validateNewFile = null;

    /************************************************************************/
    //                                              method: initWithDelegate
    //
    public void initWithDelegate(d_Call m_call, d_Refresh m_refresh, d_validateNewFile m_validate, d_searchObjByType m_search, d_searchCommandDescs m_searchCmds, d_searchStatusDescs m_searchStatus, string prj) {
      // Must run before any member invokes these delegates; a second call simply overwrites every
      // field.
      this.proxy_call = m_call;
      this.searchObjByType = m_search;
      this.searchCommandDescs = m_searchCmds;
      this.propEditorRefresh = m_refresh;
      this.validateNewFile = m_validate;
      this.project_dir = prj;
    }


    /************************************************************************/
    //                                        method: generateCommandDescs
    //
    public virtual void generateCommandDescs() {
    }


    /************************************************************************/
    //                                        method: generateStatusDescs
    //
    public virtual void generateStatusDescs() {
    }

    /************************************************************************/
    //                                       method: KnxGroupIntoCommObj
    //
    public static int KnxGroupIntoCommObj(
      string group, CommunicationObject.ObjFunctionType funct_type,
      ArrayList comm_objects, Hashtable ets_coll
    ) {
      // check if group is empty or invalid format
      if (false == KNXObject.isValidKnxGroup(ref group)) {
        // Invalid group: -1 tells the caller nothing was linked, and neither collection has been
        // touched.
        return -1;
      }
      // build (if neeeded) the ets object with its knx group and the comm objects attached
      if (ets_coll.Contains(group)) {
        // isValidKnxGroup takes group by ref, so the key used from here on is whatever form that
        // call leaves in it. A known group already has a telegram type, fixed by the first
        // function linked to it.
        KNXObject ets_knx = (KNXObject)(ets_coll[group]);
        KNXTelegramType required_telegram_type = KNXObject.fromFunctType(funct_type);
        if (required_telegram_type != ets_knx.type) {
          // Shows a modal error naming the group and returns -1 without changing either
          // collection.
          MessageBox.Show(commComponents.Resources.strings.Same_group_1 + ets_knx.group + commComponents.Resources.strings.Same_group_2, commComponents.Resources.strings.Error_Caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
          return -1;
        }
        // Returns the first attached object whose function is equivalent. Many function types
        // never count as equivalent, so for those a fresh object is created even when the same
        // function is already attached.
        foreach (CommunicationObject eo in ets_knx.comm_indexes) {
          if (GenericComponent.isEquivalentFunctionType(ref eo._funct_type, funct_type))
            return eo._index;
        }
        // This variant always marks new objects EIBKNX, whereas the Ext variants ask
        // getObjTypeForFunction.
        CommunicationObject _comm_obj = new CommunicationObject();
        _comm_obj._type = CommunicationObject.ObjType.EIBKNX;
        _comm_obj._funct_type = funct_type;
        // ArrayList.Add returns the slot it just filled, so _index equals the object's position:
        // with three objects already present, the new one gets 3.
        _comm_obj._index = comm_objects.Add(_comm_obj);
        // add the comm_obj index to the list of indexes in ets_knx
        ets_knx.comm_indexes.Add(_comm_obj);
        return _comm_obj._index;
      }
      else {
        // new KNX object
        KNXObject knx_object = new KNXObject();
        // The count before insertion becomes the index, so groups get 0, 1, 2 in the order they
        // are first seen, as long as nothing is removed from ets_coll.
        knx_object.index = ets_coll.Count;
        knx_object.group = group;
        // comm object
        CommunicationObject comm_obj = new CommunicationObject();
        comm_obj._type = CommunicationObject.ObjType.EIBKNX;
        comm_obj._funct_type = funct_type;
        comm_obj._index = comm_objects.Add(comm_obj);
        // get the KnxType from the object type
        knx_object.type = KNXObject.fromFunctType(comm_obj._funct_type);
        // add the comm_obj index to the KNX object
        knx_object.comm_indexes.Add(comm_obj);
        // add the KNX object to the hashtable of KNX objects
        ets_coll.Add(group, knx_object);
        return comm_obj._index;
      }
    }

    /************************************************************************/
    //                                method: KnxGroupIntoCommObjExt_old
    //
    public static CommunicationObject KnxGroupIntoCommObjExt_old(
      string group, CommunicationObject.ObjFunctionType funct_type,
      ArrayList comm_objects, Hashtable ets_coll
    ) {
      // check if group is empty or invalid format
      if (false == KNXObject.isValidKnxGroup(ref group)) {
        // Null plays the role that -1 plays in KnxGroupIntoCommObj; otherwise the flow matches
        // that method but returns the object itself instead of its index.
        return null;
      }
      // build (if neeeded) the ets object with its knx group and the comm objects attached
      if (ets_coll.Contains(group)) {
        KNXObject ets_knx = (KNXObject)(ets_coll[group]);
        KNXTelegramType required_telegram_type = KNXObject.fromFunctType(funct_type);
        if (required_telegram_type != ets_knx.type) {
          MessageBox.Show(commComponents.Resources.strings.Same_group_1 + ets_knx.group + commComponents.Resources.strings.Same_group_2, commComponents.Resources.strings.Error_Caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
          return null;
        }
        foreach (CommunicationObject eo in ets_knx.comm_indexes) {
          if (GenericComponent.isEquivalentFunctionType(ref eo._funct_type, funct_type))
            return eo;
        }
        CommunicationObject _comm_obj = new CommunicationObject();
        // Sets the category from the function: for example, cdz_temp gives COMFORT, logic_bit
        // gives TIMEANDLOGIC, and an unlisted function gives EIBKNX.
        _comm_obj._type = GenericComponent.getObjTypeForFunction(funct_type);
        _comm_obj._funct_type = funct_type;
        _comm_obj._index = comm_objects.Add(_comm_obj);
        // add the comm_obj index to the list of indexes in ets_knx
        ets_knx.comm_indexes.Add(_comm_obj);
        return _comm_obj;
      }
      else {
        // new KNX object
        KNXObject knx_object = new KNXObject();
        knx_object.index = ets_coll.Count;
        knx_object.group = group;
        // comm object
        CommunicationObject comm_obj = new CommunicationObject();
        comm_obj._type = GenericComponent.getObjTypeForFunction(funct_type);
        comm_obj._funct_type = funct_type;
        comm_obj._index = comm_objects.Add(comm_obj);
        // get the KnxType from the object type
        knx_object.type = KNXObject.fromFunctType(comm_obj._funct_type);
        // add the comm_obj index to the KNX object
        knx_object.comm_indexes.Add(comm_obj);
        // add the KNX object to the hashtable of KNX objects
        ets_coll.Add(group, knx_object);
        return comm_obj;
      }
    }

    /************************************************************************/
    //                                    method: KnxGroupIntoCommObjExt
    //
    public static CommunicationObject KnxGroupIntoCommObjExt(
      string group, CommunicationObject.ObjFunctionType funct_type,
      ArrayList comm_objects, Hashtable ets_coll,
      CommunicationObject existing_comm_obj = null, bool has_multiple = false
    ) {
      // check if group is empty or invalid format
      if (false == KNXObject.isValidKnxGroup(ref group)) {
        // Ext adds two inputs. A non-null existing_comm_obj is linked to this group instead of
        // creating an object, and has_multiple true skips the reuse search.
        return null;
      }
      // build (if neeeded) the ets object with its knx group and the comm objects attached
      if (ets_coll.Contains(group)) {
        KNXObject ets_knx = (KNXObject)(ets_coll[group]);
        KNXTelegramType required_telegram_type = KNXObject.fromFunctType(funct_type);
        // The comparison uses funct_type even when existing_comm_obj is given, not that object's
        // own function.
        if (required_telegram_type != ets_knx.type) {
          MessageBox.Show(commComponents.Resources.strings.Same_group_1 + ets_knx.group + commComponents.Resources.strings.Same_group_2, commComponents.Resources.strings.Error_Caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
          return null;
        }
        // should it use an existing object?
        if (null == existing_comm_obj) {
          if (false == has_multiple) {
            foreach (CommunicationObject eo in ets_knx.comm_indexes) {
              // Objects flagged _used_multiple are skipped, so an object shared across groups is
              // attached to a group only through existing_comm_obj.
              if (GenericComponent.isEquivalentFunctionType(ref eo._funct_type, funct_type) && (false == eo._used_multiple))
                return eo;
            }
          }
          // creates a new one only if it arrives here 
          CommunicationObject _comm_obj = new CommunicationObject();
          _comm_obj._type = GenericComponent.getObjTypeForFunction(funct_type);
          _comm_obj._funct_type = funct_type;
          // Reached with no reusable match or with has_multiple set; the object is appended and
          // gets its slot as index.
          _comm_obj._index = comm_objects.Add(_comm_obj);
          // add the comm_obj index to the list of indexes in ets_knx
          ets_knx.comm_indexes.Add(_comm_obj);
          return _comm_obj;
        }
        // uses input object as new linked object...
        if (false == ets_knx.comm_indexes.Contains(existing_comm_obj)) {
          // This guard keeps a repeated call from attaching the same object to this group twice.
          ets_knx.comm_indexes.Add(existing_comm_obj);
        }
        // The flag is set but never cleared here, and it keeps the object out of the reuse search
        // above. The object is not appended to comm_objects again, so its _index stays as first
        // assigned.
        existing_comm_obj._used_multiple = true;
        return existing_comm_obj;
      }
      else {
        // new KNX object
        KNXObject knx_object = new KNXObject();
        // Like the other variants, a new group takes the entry count as its index.
        knx_object.index = ets_coll.Count;
        knx_object.group = group;
        // comm object
        CommunicationObject comm_obj;
        if (existing_comm_obj == null) {
          comm_obj = new CommunicationObject();
          comm_obj._type = GenericComponent.getObjTypeForFunction(funct_type);
          comm_obj._funct_type = funct_type;
          comm_obj._index = comm_objects.Add(comm_obj);
        }
        else {
          // re-using object
          comm_obj = existing_comm_obj;
          // On this path funct_type is not used: the group's telegram type comes from the reused
          // object's own function, and the object keeps its existing index.
          comm_obj._used_multiple = true;
        }
        // get the KnxType from the object type
        knx_object.type = KNXObject.fromFunctType(comm_obj._funct_type);
        // add the comm_obj index to the KNX object
        knx_object.comm_indexes.Add(comm_obj);
        // add the KNX object to the hashtable of KNX objects
        ets_coll.Add(group, knx_object);
        return comm_obj;
      }
    }


    /************************************************************************/
    //                                              get ObjType for function
    //
    public static CommunicationObject.ObjType getObjTypeForFunction(CommunicationObject.ObjFunctionType funct) {
      // Falls through grouped cases. The cdz_ functions map to COMFORT. The listed logic, gateway,
      // rgb and scenery functions map to TIMEANDLOGIC.
      switch (funct) {
        case CommunicationObject.ObjFunctionType.cdz_mode:
        case CommunicationObject.ObjFunctionType.cdz_mode_fb:
        case CommunicationObject.ObjFunctionType.cdz_onoff:
        case CommunicationObject.ObjFunctionType.cdz_onoff_fb:
        case CommunicationObject.ObjFunctionType.cdz_fan:
        case CommunicationObject.ObjFunctionType.cdz_fan_fb:
        case CommunicationObject.ObjFunctionType.cdz_temp:
        case CommunicationObject.ObjFunctionType.cdz_temp_fb:
          return CommunicationObject.ObjType.COMFORT;
        case CommunicationObject.ObjFunctionType.sec_part_cmd_bit:
        case CommunicationObject.ObjFunctionType.sec_part_cmd_byte:
        case CommunicationObject.ObjFunctionType.logic_bit:
        case CommunicationObject.ObjFunctionType.rgb_on_off:
        case CommunicationObject.ObjFunctionType.rgb_on_off_fb:
        case CommunicationObject.ObjFunctionType.rgb_R:
        case CommunicationObject.ObjFunctionType.rgb_G:
        case CommunicationObject.ObjFunctionType.rgb_B:
        case CommunicationObject.ObjFunctionType.rgb_R_fb:
        case CommunicationObject.ObjFunctionType.rgb_G_fb:
        case CommunicationObject.ObjFunctionType.rgb_B_fb:
        case CommunicationObject.ObjFunctionType.sonos_bit:
        case CommunicationObject.ObjFunctionType.gen_gw_bit:
        case CommunicationObject.ObjFunctionType.gen_gw_byte:
        case CommunicationObject.ObjFunctionType.gen_gw_2byte:
        case CommunicationObject.ObjFunctionType.gen_gw_4byte:
        case CommunicationObject.ObjFunctionType.scenery_recall:
        case CommunicationObject.ObjFunctionType.logic_byte:
        case CommunicationObject.ObjFunctionType.logic_2byte:
        case CommunicationObject.ObjFunctionType.logic_4byte:
        case CommunicationObject.ObjFunctionType.gen_gw_2bytesigned:
        case CommunicationObject.ObjFunctionType.gen_gw_2byteunsigned:
        case CommunicationObject.ObjFunctionType.gen_gw_4bytesigned:
        case CommunicationObject.ObjFunctionType.gen_gw_4byteunsigned:
        case CommunicationObject.ObjFunctionType.logic_2bytesigned:
        case CommunicationObject.ObjFunctionType.logic_2byteunsigned:
        case CommunicationObject.ObjFunctionType.logic_4bytesigned:
        case CommunicationObject.ObjFunctionType.logic_4byteunsigned:
        case CommunicationObject.ObjFunctionType.scenery_recall_byte:
        case CommunicationObject.ObjFunctionType.gen_gw_bytesigned:
        case CommunicationObject.ObjFunctionType.gen_gw_14byte:
        case CommunicationObject.ObjFunctionType.gen_gw_step:
        case CommunicationObject.ObjFunctionType.rgb_3byte:
        case CommunicationObject.ObjFunctionType.rgb_3byte_fb:
        case CommunicationObject.ObjFunctionType.logic_8bytesunisgnedint:
        case CommunicationObject.ObjFunctionType.logic_6bytemeter:
        case CommunicationObject.ObjFunctionType.gen_gw_8bytesunisgnedint:
        case CommunicationObject.ObjFunctionType.gen_gw_6bytemeter:
          return CommunicationObject.ObjType.TIMEANDLOGIC;
        default:
          // Any function not listed above, including enum members added later, becomes EIBKNX
          // until a case is added for it.
          return CommunicationObject.ObjType.EIBKNX;
      }
    }

    /************************************************************************/
    //                                 method isEquivalentFunctionType
    //
    public static bool isEquivalentFunctionType(ref CommunicationObject.ObjFunctionType previous_funct_type, CommunicationObject.ObjFunctionType new_funct_type) {
      // behaviour depends on types
      if (previous_funct_type != new_funct_type)
        return false;
      // Two functions are equivalent only when they are identical and not in one of the lists
      // below. Example: linking cdz_temp twice to one group gives two objects, while cdz_fan,
      // which is unlisted, shares one. The ref parameter is only read, never written.
      switch (previous_funct_type) {
        case CommunicationObject.ObjFunctionType.cdz_mode:
        case CommunicationObject.ObjFunctionType.cdz_mode_fb:
        case CommunicationObject.ObjFunctionType.cdz_onoff:
        case CommunicationObject.ObjFunctionType.cdz_temp:
          // Only these four climate functions are excluded; their feedback and fan counterparts
          // that are not listed fall to the default.
          return false;
        case CommunicationObject.ObjFunctionType.rgb_R_fb:
        case CommunicationObject.ObjFunctionType.rgb_G_fb:
        case CommunicationObject.ObjFunctionType.rgb_B_fb:
        case CommunicationObject.ObjFunctionType.rgb_3byte_fb:
          // Only the rgb feedback functions are kept apart here; rgb_R and the other non-feedback
          // colour functions may share an object.
          return false;
        case CommunicationObject.ObjFunctionType.logic_bit:
        case CommunicationObject.ObjFunctionType.gen_gw_bit:
        case CommunicationObject.ObjFunctionType.gen_gw_byte:
        case CommunicationObject.ObjFunctionType.gen_gw_2byte:
        case CommunicationObject.ObjFunctionType.gen_gw_4byte:
        case CommunicationObject.ObjFunctionType.logic_byte:
        case CommunicationObject.ObjFunctionType.logic_2byte:
        case CommunicationObject.ObjFunctionType.logic_4byte:
        case CommunicationObject.ObjFunctionType.gen_gw_2bytesigned:
        case CommunicationObject.ObjFunctionType.gen_gw_2byteunsigned:
        case CommunicationObject.ObjFunctionType.gen_gw_4bytesigned:
        case CommunicationObject.ObjFunctionType.gen_gw_4byteunsigned:
        case CommunicationObject.ObjFunctionType.logic_2bytesigned:
        case CommunicationObject.ObjFunctionType.logic_2byteunsigned:
        case CommunicationObject.ObjFunctionType.logic_4bytesigned:
        case CommunicationObject.ObjFunctionType.logic_4byteunsigned:
        case CommunicationObject.ObjFunctionType.scenery_recall_byte:
        case CommunicationObject.ObjFunctionType.gen_gw_bytesigned:
        case CommunicationObject.ObjFunctionType.gen_gw_14byte:
        case CommunicationObject.ObjFunctionType.gen_gw_step:
        case CommunicationObject.ObjFunctionType.logic_8bytesunisgnedint:
        case CommunicationObject.ObjFunctionType.logic_6bytemeter:
        case CommunicationObject.ObjFunctionType.gen_gw_8bytesunisgnedint:
        case CommunicationObject.ObjFunctionType.gen_gw_6bytemeter:
          // Every logic and gateway width is listed, so each such link gets its own object.
          return false;
        default:
          // Identical, unlisted functions share the attached object.
          return true;
      }
    }

  }
}
