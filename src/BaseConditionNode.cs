//! a node that is a test: IsValid says whether it holds
public abstract class BaseConditionNode : ConversationNode
{
    public abstract bool IsValid();
}
