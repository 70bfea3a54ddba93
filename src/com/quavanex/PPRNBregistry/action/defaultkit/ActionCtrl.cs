using System;

namespace com.quavanex.PPRNBregistry.action.defaultkit {
 /// <summary>
 /// Holds controller settings. Every setter replaces its value without checks, so a null id, motor
 /// or inputs passes through unchanged.
 /// </summary>
 public
 class ActionCtrl : com.quavanex.PPRNBregistry.action.interfaces.ActionCtrlIF {
 private System.String _id = null;
 private Int32  _type;
 private Int32  _version;
 private System.String _motor = null;
 private System.String[] _inputs;

/// <summary>
/// Type and version accept any Int32, including zero or negative values. No range is enforced here.
/// </summary>
public ActionCtrl(System.String iId,
           Int32 iType,
           Int32 iVersion,
           System.String iMotor,
           System.String[] iInputs) {
  _id = iId;
  _type = iType;
  _version = iVersion;
  _motor = iMotor;
  // The array is kept by reference, not copied, so later changes the caller makes to it show
  // through getInputs.
  _inputs = iInputs;
}

 
 /**
   * set Id of the contoller.
   * @param The id of the controller.
   */
public virtual void setID(System.String iId) { _id = iId; }

/**
   * get Id of the contoller.
   * @return the id of the controller.
   */
public virtual System.String getID() { return(_id); }


/**
   * set Type of the contoller.
   * @param The Type of the controller.
   */
public virtual void setType(Int32 iType) { _type = iType; }

 
 /**
   * get Type of the contoller.
   * @return the Type of the controller.
   */
public virtual Int32 getType() { return(_type); }

/**
   * set Version of the contoller.
   * @param The Version of the controller.
   */
public virtual void setVersion(Int32 iVersion) { _version = iVersion;}
 
 /**
   * get Version of the contoller.
   * @return the Version of the controller.
   */
public virtual Int32 getVersion() { return(_version); }


 /**
   * set Motor of the contoller.
   * @param The Motor of the controller.
   */
public virtual void setMotor(System.String iMotor) { _motor=iMotor; }

 /**
   * get Motor of the contoller.
   * @return the Motor of the controller.
   */
public virtual System.String getMotor() { return(_motor); }

 /**
   * set Inputs of the contoller.
   * @param The Inputs of the controller.
   */
public virtual void setInputs(System.String[] iInputs) { _inputs = iInputs; }

/**
   * get Inputs of the contoller.
   * @return the Inputs of the controller.
   */
public virtual System.String[] getInputs() { return(_inputs); }
}
}
