<?xml version="1.0"?>
<!-- Renders the format's query prompts: one input per prompt, named by the prompt's name. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" omit-xml-declaration="yes" />
  <xsl:template match="/QueryPrompts">
    <table><xsl:for-each select="QueryPrompt">
      <tr><td><xsl:value-of select="@Name" />:</td><td><input type="text" class="InputBox" id="{@Name}" name="{@Name}" value="{Value}" /></td></tr>
    </xsl:for-each></table>
  </xsl:template>
</xsl:stylesheet>
