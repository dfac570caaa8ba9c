<?xml version="1.0"?>
<!-- Renders the format's data entry form: one labelled input per prompt, named by its NAME. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" omit-xml-declaration="yes" />
  <xsl:template match="/PROMPTSCREEN">
    <table><xsl:apply-templates select="EDITBOX | RADIOBUTTONGROUP | DROPDOWN | LISTBOX | CHECKBOX" /></table>
  </xsl:template>
  <xsl:template match="EDITBOX | RADIOBUTTONGROUP">
    <tr><td><xsl:value-of select="CAPTION" /></td><td><input type="text" class="InputBox" id="{NAME}" name="{NAME}" value="{TEXT}" /></td></tr>
  </xsl:template>
  <xsl:template match="DROPDOWN | LISTBOX">
    <tr><td><xsl:value-of select="CAPTION" /></td><td><select id="{NAME}" name="{NAME}">
      <xsl:for-each select=".//LIST_ITEMS/LIST_ITEM"><option><xsl:value-of select="." /></option></xsl:for-each></select></td></tr>
  </xsl:template>
  <xsl:template match="CHECKBOX">
    <tr><td><xsl:value-of select="CAPTION" /></td><td><input type="checkbox" id="{NAME}" name="{NAME}">
      <xsl:if test="SELECTED = 'TRUE'"><xsl:attribute name="checked">checked</xsl:attribute></xsl:if></input></td></tr>
  </xsl:template>
</xsl:stylesheet>
