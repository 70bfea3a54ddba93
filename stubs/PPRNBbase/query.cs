// Stand-in of the PPR Navigator base framework: com.quavanex.PPRNBbase.query (search criteria),
// only what the project calls.
using System.Collections.Generic;
using com.quavanex.catjsystem;

namespace com.quavanex.PPRNBbase.query
{
	public class PPRCriteriaCondition
	{
		private readonly string _attribute;
		private readonly string _operator;
		private readonly string _operand;

		internal PPRCriteriaCondition(string attribute, string op, string operand)
		{
			_attribute = attribute;
			_operator = op;
			_operand = operand;
		}

		public virtual string getAttributeName() { return _attribute; }

		public virtual string getOperator() { return _operator; }

		public virtual string getOperand() { return _operand; }
	}

	/// <summary>A context a search runs in: a root object and its label.</summary>
	public class PPRCriteriaContext
	{
		private readonly string _rootLabel;

		internal PPRCriteriaContext(string rootLabel) { _rootLabel = rootLabel; }

		public virtual string getRootLabel() { return _rootLabel; }
	}

	/// <summary>
	/// Search criteria. Text form, written by writeCriteria and read by readCriteria:
	/// &lt;Criteria searchType=".." adapter=".." environment=".." type=".." searchString=".." multiOperator=".." caseSensitive=".."&gt;
	/// &lt;Context rootLabel=".."/&gt;... &lt;Condition attribute=".." operator=".." operand=".."/&gt;... &lt;/Criteria&gt;
	/// </summary>
	public class PPRCriteria
	{
		private readonly int _searchType;
		private string _adapter;
		private string _environment;
		private string _typeName;
		private string _searchString;
		private string _multiOperator = "AND";
		private bool _caseSensitive;
		private readonly List<PPRCriteriaContext> _contexts = new List<PPRCriteriaContext>();
		private readonly List<PPRCriteriaCondition> _conditions = new List<PPRCriteriaCondition>();

		public PPRCriteria(int iSearchType) { _searchType = iSearchType; }

		public virtual int getSearchType() { return _searchType; }

		public virtual string getAdapter() { return _adapter; }

		public virtual void setAdapter(string iAdapter) { _adapter = iAdapter; }

		public virtual string getEnvironment() { return _environment; }

		public virtual string getTypeName() { return _typeName; }

		public virtual string getSearchString() { return _searchString; }

		public virtual string getMultiOperator() { return _multiOperator; }

		public virtual void setCaseSensitive(bool iCaseSensitive) { _caseSensitive = iCaseSensitive; }

		public virtual int getNumContexts() { return _contexts.Count; }

		public virtual PPRCriteriaContext getContextAt(int i) { return _contexts[i]; }

		public virtual int getNumConditions() { return _conditions.Count; }

		public virtual PPRCriteriaCondition getConditionAt(int i) { return _conditions[i]; }

		public virtual void writeCriteria(java.io.Writer writer)
		{
			CATXMLNode node = new CATXMLNode("Criteria");
			node.setAttr("searchType", _searchType.ToString());
			node.setAttr("adapter", _adapter);
			node.setAttr("environment", _environment);
			node.setAttr("type", _typeName);
			node.setAttr("searchString", _searchString);
			node.setAttr("multiOperator", _multiOperator);
			node.setAttr("caseSensitive", _caseSensitive ? "true" : "false");
			foreach (PPRCriteriaContext c in _contexts)
			{
				CATXMLNode context = new CATXMLNode("Context");
				context.setAttr("rootLabel", c.getRootLabel());
				node.addChild(context);
			}
			foreach (PPRCriteriaCondition c in _conditions)
			{
				CATXMLNode condition = new CATXMLNode("Condition");
				condition.setAttr("attribute", c.getAttributeName());
				condition.setAttr("operator", c.getOperator());
				condition.setAttr("operand", c.getOperand());
				node.addChild(condition);
			}
			node.streamNode(writer);
		}

		public static PPRCriteria readCriteria(java.io.Reader reader)
		{
			CATXMLNode node = CATXMLNode.createNode(reader);
			if (!node.tagIs("Criteria")) throw new java.io.IOException("no criteria: " + node.getTag());
			PPRCriteria criteria = new PPRCriteria(int.Parse(node.getAttr("searchType", "0")));
			criteria._adapter = node.getAttributeValue("adapter");
			criteria._environment = node.getAttributeValue("environment");
			criteria._typeName = node.getAttributeValue("type");
			criteria._searchString = node.getAttributeValue("searchString");
			criteria._multiOperator = node.getAttr("multiOperator", "AND");
			criteria._caseSensitive = "true".Equals(node.getAttributeValue("caseSensitive"));
			for (java.util.Enumeration e = node.getChildren(); e.hasMoreElements();)
			{
				CATXMLNode child = (CATXMLNode)e.nextElement();
				if (child.tagIs("Context")) criteria._contexts.Add(new PPRCriteriaContext(child.getAttributeValue("rootLabel")));
				else if (child.tagIs("Condition"))
					criteria._conditions.Add(new PPRCriteriaCondition(child.getAttributeValue("attribute"), child.getAttributeValue("operator"), child.getAttributeValue("operand")));
			}
			return criteria;
		}

		public override string ToString()
		{
			java.io.StringWriter writer = new java.io.StringWriter();
			writeCriteria(writer);
			return writer.ToString();
		}

		public override bool Equals(object obj) { return obj is PPRCriteria c && c.ToString() == ToString(); }

		public override int GetHashCode() { return ToString().GetHashCode(); }
	}
}
